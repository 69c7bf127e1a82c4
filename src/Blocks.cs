using UnityEngine;
using UnityEngine.UI;
using TMPro;
/// <summary>
/// A block's stored fields; mining runs on this component but always updates blockchain.currBlock.
/// </summary>
public class Blocks : MonoBehaviour
{
    //boolean to see if genesis
    public bool isGenesisBlock;

    //ref to mine buton
    public Button mineButton;
    public Button cancelButton;

    //reference to blockchain
    public Blockchain blockchain;

    //index to hold blok number
    public string blockIndex;

    //previous hash
    public string previousHash;

    //time stamp
    public string timeStamp;

    //merkle root
    public string merkleRoot;

    //block nonce
    public string blockNonce;

    //block hash
    public string blockHash;

    //data
    public string data;

    //string to hold where merkleroot was mined
    public string minedMerkleRoot;

    //when preview button is clicked
    public void PreviewBlock()
    {
        //take the previous block's mine off the button, so one click mines only this block
        mineButton.onClick.RemoveListener(blockchain.currBlock.Mine);
        blockchain.currBlock = this;
        
        //add mine to button
        mineButton.onClick.AddListener(Mine);

        //show all information
        blockchain.index.text = "Block No. " + blockIndex;
        blockchain.previousHashText.text = previousHash;
        blockchain.timeStampText.text = timeStamp;
        blockchain.merkleRootText.text = merkleRoot;
        blockchain.blockNonceText.text = blockNonce;
        blockchain.blockHashText.text = blockHash;
        blockchain.dataText.text = data;
    }

    //function to start mining
    public void Mine()
    {
        //setCurrentTime of mining initially
        blockchain.currBlock.timeStamp = System.DateTime.Now.ToString();
        // The timestamp is set once at the start, so only the nonce changes while mining.
        blockchain.timeStampText.text = blockchain.currBlock.timeStamp;

        //incrementNonce repeatedly
        InvokeRepeating("IncrementNonce", 0f, 0.00025f);

        //calculate hash repeatedly
        InvokeRepeating("CalculateHash", 0f, 0.00025f);

        //check hash repeatedly
        InvokeRepeating("CheckHash", 0f, 0.00025f);
    }

    //fucntion to check if mined
    public void CheckHash()
    {
        //if it starts woth 2 zeroes
        if(blockHash.Substring(0, 2) == "00")
        {
            //mark where merkle root was succesfully mined
            blockchain.currBlock.minedMerkleRoot = blockchain.currBlock.merkleRoot;

            //update links
            blockchain.UpdateBlockchain();

            //change block color
            blockchain.currBlock.GetComponent<Image>().color = blockchain.validBlockColor;

            //cancel all invoked
            CancelInvoke();
        }
    }

    //Increments nonce to find hash
    public void IncrementNonce()
    {
        //convert nonce to int
        int nonce = System.Convert.ToInt32(blockNonce);

        //incremnet nonce
        nonce++;
        
        //display
        blockNonce = nonce.ToString();
        blockchain.blockNonceText.text = blockNonce;
    }
    
    //calculate hash
    public void CalculateHash()
    {
        //hash everything
        blockHash = StaticFunctions.SHA256(blockchain.version + previousHash + timeStamp + merkleRoot + blockNonce + blockchain.difficulty);
        // The hash covers version, previous hash, timestamp, merkle root, nonce and difficulty, so
        // editing any of them breaks the block.
        blockchain.blockHashText.text = blockHash;
    }
}
