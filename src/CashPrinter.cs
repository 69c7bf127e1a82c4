using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Spawns one copy of the cash prefab as a child of this object on every press, so copies pile up
/// with no cap or cleanup.
/// </summary>
public class CashPrinter : MonoBehaviour
{
    //reference to cash UI
    public GameObject cash;

    void Update()
    {
        //when you press on screen:
        if(Input.GetMouseButtonDown(0))
        {
            //spawn new cash UI
            Instantiate(cash, transform);
        }
    }
}
