using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the fixed slots that Bank.ViewLedger fills with transactions.
/// </summary>
public class Ledger : MonoBehaviour
{
    //reference to viewer
    public List<TxViewer> viewers;
}
