using UnityEngine;
using UnityEngine.UI;
using TMPro;
/// <summary>
/// A standalone proof-of-work block; it counts as valid while its merkle root is still the one it
/// was mined with.
/// </summary>
public class Block : MonoBehaviour
{
    //colors for each block if not mined and mined
    public Color invalidBlockColor;
    public Color validBlockColor;
    //textObj for each part of the block

    //version block field
    public TMP_InputField version;

    //previous hash block field
    public TMP_InputField previousHash;
    
    //timestamp block field
    public TMP_InputField timeStamp;
    
    //merkleroot block field
    public TMP_InputField merkleRoot;
    
    //blocknonce block field
    public TMP_InputField blockNonce;
    
    //difficulty block field
    public TMP_InputField difficulty;
    
    //blockhash block field
    public TMP_InputField blockHash;
    
    //data block field
    public TMP_InputField data;

    //reference to mine/cancel buttons
    public Button mineButton;
    public Button cancelButton;

    //string to hold merkleroot prevously
    public string minedMerkle;

    //int to convert diff
    private int diff;

    //string to hold how many 0 it takes
    private string zeroes = string.Empty;
    
    //when mine
    public void Mine()
    {
        //reset zeros
        zeroes = string.Empty;
        //reset nonce
        blockNonce.text = 0.ToString();
        //reset currday and time
        timeStamp.text = System.DateTime.Now.ToString();

        //toggle on and off cancel and mine button
        mineButton.gameObject.SetActive(false);
        // The timers run at 0.00025s but fire at most once per frame, so this mines about one
        // nonce per frame.
        cancelButton.gameObject.SetActive(true);

        //convert difficulty to int to type zeros
        diff = System.Convert.ToInt32(difficulty.text);
        // For example, a difficulty of 3 makes the target "000".
        for(int i = 0; i < diff; i++)
        {
            zeroes += "0";
        }

        //incrementNonce repeatedly
        InvokeRepeating("IncrementNonce", 0f, 0.00025f);

        //calculate hash repeatedly
        InvokeRepeating("CalculateHash", 0f, 0.00025f);

        //check hash repeatedly
        InvokeRepeating("CheckHash", 0f, 0.00025f);
    }

    //when updatre:
    public void Update()
    {
        //calculate data
        merkleRoot.text = StaticFunctions.SHA256(data.text);
        
        //if got updated from the prevoucs mined do not mine
        if (minedMerkle != merkleRoot.text)
        {
            // Any edit to the data changes the merkle root and makes the block invalid again until
            // it is mined again.
            blockHash.GetComponent<Image>().color = invalidBlockColor;
        }else{
            blockHash.GetComponent<Image>().color = validBlockColor;
        }
        
        //making sure that height and difficulty cant go over or under limit
        if (difficulty.text == "0")
        {
            // Difficulty is kept between 1 and 5; only the exact values "0" and "6" are corrected.
            difficulty.text = "1";
        }

        if (difficulty.text == "6")
        {
            difficulty.text = "5";
        }
    }

    //stops the mining when merkle root matches with hash
    public void StopMining()
    {
        //set last placed merkle root is latest merkle root
        minedMerkle = merkleRoot.text;

        //toggle on and off mine and cancel button
        mineButton.gameObject.SetActive(true);
        cancelButton.gameObject.SetActive(false);

        //cancel all Invoke
        CancelInvoke();

    }

    //fucntion to check if mined
    public void CheckHash()
    {
        //if it starts with as many zeroes as the difficulty
        if (blockHash.text.Substring(0, diff) == zeroes)
        {
            //stop mining
            StopMining();
        }
    }

    //Increments nonce to find hash
    public void IncrementNonce()
    {
        //convert nonce to int
        int nonce = System.Convert.ToInt32(blockNonce.text);

        //incremnet nonce
        nonce++;
        
        //display
        blockNonce.text = nonce.ToString();
    }
    
    //calculate hash
    public void CalculateHash()
    {
        //hash everything
        blockHash.text = StaticFunctions.SHA256(version.text + previousHash.text + timeStamp.text + merkleRoot.text + blockNonce.text + difficulty.text);
    }
}
