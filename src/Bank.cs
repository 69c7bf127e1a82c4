using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One copy of the ledger, whose hash is compared against the other copies by Network.
/// </summary>
public class Bank : MonoBehaviour
{

    //hash key
    public string bankNetworkHash;
    public string bankLedgerData;

    //reference to accounnts
    public BankAcc[] accounts;

    //raycast screen reference
    public ScreenRaycast screen;

    //list of transaction
    public List<Tx> transactionList;

    //refernce to mission
    public Ledger ledger;

    //check if account transaction or ledger transaction
    public bool accountTransactions;

    //check for amt txs
    public int excess;

    //when awake:
    public void Awake()
    {
        //instantiate new transaction
        Tx tx = ScriptableObject.CreateInstance("Tx") as Tx;

        //inistiate it
        tx.Init(1, accounts[0], 2500, accounts[1], accountTransactions);

        //add to transactionlist
        transactionList.Add(tx);
    }

    /// <summary>
    /// Rebuilds the ledger string and its SHA1 every frame, so any edit to a Tx shows up in the
    /// hash on the next frame.
    /// </summary>
    public void Update()
    {
        string temp = string.Empty;

        for(int i = 0; i < transactionList.Count; i++)
        {
            temp += transactionList[i].GetTxData();
        }
        bankLedgerData = temp;
        bankNetworkHash = StaticFunctions.SHA1(bankLedgerData);
    }

    //display ledger
    public void ViewLedger()
    {
        //set screen raycast to true
        screen.gameObject.SetActive(true);

        //display ledger if not already
        ledger.gameObject.SetActive(true);

        //go through transactionlist and see excess
        excess = transactionList.Count - ledger.viewers.Count;
        
        //if excess is less than 0 then set it to 0
        if(excess < 0)
        {
            excess = 0;
        }

        //go through viewr
        for(int i = 0; i < transactionList.Count - excess; i++)
        {
            //set it
            ledger.viewers[i].txViewerTx = transactionList[i + excess];
            //display it
            ledger.viewers[i].displayValuesOnViewer();
        }
    }
}
