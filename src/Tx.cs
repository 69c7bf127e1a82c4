/*
 * A ScriptableObject asset, created from the editor asset menu, that records one transfer of
 * amount between two BankAcc accounts.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "TxDocument", menuName = "TXtion", order = 51)]
public class Tx : ScriptableObject
{
    public int txNum;
    public BankAcc from;
    public int amount;
    public BankAcc to;
    public string txData;

    public void Init(int TxNum, BankAcc From, int Amount, BankAcc To, bool account = true)
    {
        txNum = TxNum;
        from = From;
        amount = Amount;
        to = To;
        // With account true (the default), Init moves amount from one balance to the other.
        // Passing false records the transfer without changing balances.
        if(account)
        {
        from.balance = from.balance - amount;
        to.balance = to.balance + amount;
        }
    }

    public string GetTxData()
    {
        // Joins the fields with no separator and caches the result. For example, txNum 3, from
        // "A", amount 50 and to "B" give "3A50B".
        txData = txNum.ToString()+from.name+amount.ToString()+to.name;
        return txData;
    }
}
