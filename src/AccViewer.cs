using UnityEngine;
using TMPro;
/// <summary>
/// Sends the same transaction to every Bank in the scene, so each ledger copy stays identical and
/// keeps the same network hash.
/// </summary>
public class AccViewer : MonoBehaviour
{
    //Refernece to account
    public BankAcc account;

    //reference to text
    public TMP_Text accName;
    public TMP_InputField balanceText;
    public int balance;

    //reference ammount text
    public TMP_InputField amount;

    //reference to scripts
    public Bank bank;
    private Bank[] allBanks;

    //reference to reciever
    public BankAcc reciever;

    //reference to panel screen raycast
    public ScreenRaycast screen;

    //reference color
    public Color color;
    
    //send button for account viewer UI
    public void Send()
    {
        //find banks and add to array
        allBanks = FindObjectsOfType<Bank>();

        //go through each banks
        for(int i = 0; i < allBanks.Length; i++)
        {
            //instantiate a new transaction
            Tx tx = ScriptableObject.CreateInstance("Tx") as Tx;
            
            //initiate new transaction
            tx.Init(allBanks[i].transactionList.Count + 1, account, System.Convert.ToInt32(amount.text), reciever, allBanks[i].accountTransactions);
            
            //add transaction to specific ledger
            allBanks[i].transactionList.Add(tx);
            
        }

        //exit
        screen.Exit();
    }

    //set the reciever
    public void SetReciever(BankAcc bankAcc)
    {
        reciever = bankAcc;
    }
}
