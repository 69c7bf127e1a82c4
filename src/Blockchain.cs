using UnityEngine;
using UnityEngine.UI;
using TMPro;
/// <summary>
/// Shows one selected block at a time from a chain in which each block stores the previous block's
/// hash.
/// </summary>
public class Blockchain : MonoBehaviour
{
    //colors for each block if not mined and mined
    public Color invalidBlockColor;
    public Color validBlockColor;
    //textObj for each part of the block

    //index.text
    public TMP_InputField index;

    //version block field
    public TMP_InputField versionText;

    //previous hash block field
    public TMP_InputField previousHashText;
    
    //timestamp block field
    public TMP_InputField timeStampText;
    
    //merkleroot block field
    public TMP_InputField merkleRootText;
    
    //blocknonce block field
    public TMP_InputField blockNonceText;
    
    //difficulty block field
    public TMP_InputField difficultyText;
    
    //blockhash block field
    public TMP_InputField blockHashText;
    
    //data block field
    public TMP_InputField dataText;


    //ref to hash diff
    public int difficulty;

    //ref to the bunch of blocks
    public Blocks[] blocks;

    //ref to current block shown
    public Blocks currBlock;

    //info that is always same
    public string version = "Bitcoin Core v0.16.0";
    
    public void Awake()
    {
            //make mine button start off mining for genesis
            blocks[0].mineButton.onClick.AddListener(blocks[0].Mine);
            
            //for each information display
            difficultyText.text = difficulty.ToString();
            versionText.text = version;
            // The genesis block is shown at the start and its mine button is wired here.
            index.text = "Block No. " + blocks[0].blockIndex;
            previousHashText.text = blocks[0].previousHash;
            timeStampText.text = blocks[0].timeStamp;
            merkleRootText.text = blocks[0].merkleRoot;
            blockNonceText.text = blocks[0].blockNonce;
            blockHashText.text = blocks[0].blockHash;
            dataText.text = blocks[0].data;

            //update blockchain so links are linked
            UpdateBlockchain();
    }
    
    void Update()
    {
        //update merkle root everyframe
        currBlock.data = dataText.text;
        // The merkle root is taken again from the edited data every frame.
        currBlock.merkleRoot = StaticFunctions.SHA256(currBlock.data);
        if(merkleRootText.text != currBlock.merkleRoot)
        {
            merkleRootText.text = currBlock.merkleRoot;
        }

        //make sure every block after the edited one, cosing links change, connot be mined, so change color to invalid
        if(currBlock.minedMerkleRoot != currBlock.merkleRoot)
        {
            // A change invalidates the current block and every block after it, because their
            // previous-hash links no longer match.
            for (int i = 0; i < blocks.Length; i++) 
            {
                if(blocks[i] == currBlock)
                {
                    for(int i2 = i; i2 < blocks.Length; i2++)
                    {
                        blocks[i2].GetComponent<Image>().color = invalidBlockColor;
                    }
                }
            }    
        }
    }

    //function to always link the blocks accordingly 
    public void UpdateBlockchain()
    {
        //go through each block
        for(int i = 0; i < blocks.Length; i++)
        {
            //i if not genesis
            if(blocks[i].isGenesisBlock == false)
            {
                //make link
                blocks[i].previousHash = blocks[i-1].blockHash;
            }
        }
    }
}
