using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One account in a bank; its balance is only shown here and is never changed by the transfers.
/// </summary>
public class BankAcc : MonoBehaviour
{
    //ref to screen
    public ScreenRaycast screen;

    //display account info
    public string accName;
    public int balance;
    public AccViewer viewer;

    //reference to accountController
    public GameObject sendViewer;

    //reference to chain UI
    public Image chain;

    //check if account is for decnetralized system
    public bool isDecentralized;

    //refernce to ledger
    public Bank ledger;

    //display account informatioon
    public void ViewAccount()
    {
        //set screen raycast to active
        screen.gameObject.SetActive(true);

        //set viewer to active
        viewer.gameObject.SetActive(true);

        //set infomration
        viewer.account = this;
        viewer.accName.text = accName;
        // For a balance of 2500 this shows "$2500".
        viewer.balanceText.text = '$' + balance.ToString();
        // Only decentralized accounts point the viewer at their own ledger copy and open that
        // ledger's list.
        if(isDecentralized)
        {
            //set viewer bank to ledger to set exchange money
            viewer.bank = ledger;

            //display ledger
            ledger.ViewLedger();
        }
    }

    //send funds for account
    public void SendFunds()
    {
        //set viewer to false
        viewer.gameObject.SetActive(false);

        //set send viewer to true
        sendViewer.SetActive(true);
    }
}
