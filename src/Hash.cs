/*
 * Hashes the input field's text with the algorithm picked in the dropdown and writes the result
 * into the preview field. HashInput does the work each time it is called; the dropdown's option
 * index alone decides which StaticFunctions helper runs.
 */
using UnityEngine;
using TMPro;
using System.Security.Cryptography;

public class Hash : MonoBehaviour
{
    //inputfield ref
    public TMP_InputField input;

    //dropdown
    public TMP_Dropdown hashSelector;

    //preview
    public TMP_InputField hashPreview;

    //deos hash input
    public void HashInput()
    {
        //if current value is sha256
        switch (hashSelector.value)
        {
            // Option indexes 0 to 4 call the SHA256, Md5, SHA1, SHA384 and SHA512 helpers in that
            // order. An index outside 0 to 4 matches no case and leaves the preview text as it
            // was.
            case 0:
                    //update preview
                hashPreview.text = StaticFunctions.SHA256(input.text);
                break;

            //same with the rest
            case 1:
                    hashPreview.text = StaticFunctions.Md5(input.text);
                break;
                
            case 2:
                    hashPreview.text = StaticFunctions.SHA1(input.text);
                break;
                
            case 3:
                    hashPreview.text = StaticFunctions.SHA384(input.text);
                break;
            
            case 4:
                    hashPreview.text = StaticFunctions.SHA512(input.text);
                break;
        }
    }
}
