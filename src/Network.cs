using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Compares your ledger's hash with every other node each frame; a single mismatch is enough to
/// mark the network invalid.
/// </summary>
public class Network : MonoBehaviour
{
    //reference to scripts
    public Bank[] otherNodes;
    public Bank youBank;

    //reference each other network and you
    public GameObject[] chainsToIgnore;
    public GameObject chainToInclude;

    //reference to every buttons and background
    public Color valid;
    public Color invalid;

    //reference to background
    public Image background;

    //reference to send button
    public Button SendButton;

    //reference to note for ui
    public GameObject note;

    //reference to screen raycast
    public ScreenRaycast screen;

    //check if network status is changed
    private bool isDone;
    
    //when update:
    public void Update()
    {
        //go through each ledgers:
        for(int i = 0; i < otherNodes.Length; i++)
        {
            //if the network hash of your ledger is not equal to any node of the decntralized system:
            if(System.Array.Exists(otherNodes, node => node.bankNetworkHash != youBank.bankNetworkHash))
            {
                //go through all chains and turn them off
                for(int a = 0; a < chainsToIgnore.Length; a++)
                {
                    // Hiding the other chains and showing only yours shows that your altered copy
                    // has split off from consensus.
                    chainsToIgnore[a].SetActive(false);
                }

                //turn on your chain to include
                chainToInclude.SetActive(true);

                //turn background line to invalid
                background.color = invalid;

                //make is so you cannot send any moeny to go over and mess up network
                SendButton.interactable = false;

                //note to display warning
                note.SetActive(true);

                //close fyou are on and change hsen done
                if(!isDone)
                {
                    // The isDone flag makes the open screen close only once per break, not on
                    // every frame while the hashes differ.
                    screen.Exit();
                    isDone = true;
                }
                
            }
            //if the network hashes are equal:
            else
            {
                //go though each and turn them on
                for(int i2 = 0; i2 < chainsToIgnore.Length; i2++)
                {
                    // Only reached when every node's hash equals yours.
                    chainsToIgnore[i2].SetActive(true);
                }

                //turn off you HC chain
                chainToInclude.SetActive(false);

                //chang background color
                background.color = valid;

                //make is so you can send
                SendButton.interactable = true;

                //turn off warning
                note.SetActive(false);
                
                //chang is done so you clsoe screen if need
                isDone = false;
            }
            
        }
    }
}
