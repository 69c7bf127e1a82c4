using UnityEngine;
using TMPro;

public class TransactionViewer : MonoBehaviour
{
    public TMP_Text txNum;
    public TMP_InputField from;
    public TMP_InputField amount;
    public TMP_InputField to;
    public GameObject screen;

    public Transaction transaction;

    void OnEnable()
    {
        // Added before the text is set, so the assignments below fire it and write the same amount
        // back. The listener of the last enable goes first, so only one runs.
        amount.onValueChanged.RemoveAllListeners();
        amount.onValueChanged.AddListener((string _) => OnChangeAmount());
        txNum.text = ("TX 0" + transaction.txNum);
        from.text = transaction.from;
        amount.text = transaction.amount;
        to.text = transaction.to; 
    }

    public void OnChangeAmount()
    {
        transaction.amount = amount.text;
    }
}
