using UnityEngine;
using TMPro;

/// <summary>
/// A leaf's data is just from + amount + to, so changing any one of these changes the leaf hash.
/// </summary>
public class Transaction : MonoBehaviour
{
    //information of transactions
    public int txNum;
    public string from;
    public string amount;
    public string to;
    public string data;

    //reference to viewer
    public TransactionViewer viewer;

    //adds up information for data
    public void Update()
    {
        data = from + amount + to;
    }
    
    //view it if manipulate merkle root
    public void View()
    {
        //display viwer
        viewer.transaction = this;
        viewer.screen.SetActive(true);
        viewer.gameObject.SetActive(true);
    }
}
