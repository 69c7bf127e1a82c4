/*
 * Copies the Tx held in txViewerTx into UI fields and writes an edited amount back to it.
 */
using UnityEngine;
using TMPro;

public class TxViewer : MonoBehaviour
{

    public TMP_Text txNum;
    public TMP_InputField from;
    public TMP_InputField amount;
    public TMP_InputField to;

    public Tx txViewerTx;

    public void displayValuesOnViewer()
    {
        txNum.text = txViewerTx.txNum.ToString();
        from.text = txViewerTx.from.name;
        amount.text = txViewerTx.amount.ToString();
        to.text = txViewerTx.to.name;
    }

    public void UpdateAmount()
    {
        // Convert.ToInt32 throws a FormatException for text that is not a whole number, such as ""
        // or "12.5".
        txViewerTx.amount = System.Convert.ToInt32(amount.text);
    }
}
