using UnityEngine;

/// <summary>
/// A blocker panel; Exit also hides every viewer it owns.
/// </summary>
public class ScreenRaycast : MonoBehaviour
{
    //reference all viewers
    public GameObject[] viewers;

    //exit screen raycast
    public void Exit()
    {
        //turn off screen raycast
        gameObject.SetActive(false);

        //go through each viewer
        for(int i = 0; i < viewers.Length; i++)
        {
            //turn off each viewer
            viewers[i].SetActive(false);
        }
    }
}
