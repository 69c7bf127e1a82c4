using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Proof-of-work demo: hashes content + nonce until the hash starts with diff zeroes.
/// </summary>
public class Pow : MonoBehaviour
{
    //ref to texts and button 
    public TMP_InputField diffText;
    public TMP_InputField nonceText;
    public TMP_InputField guessText;
    public Button mine;

    //content of mining
    public string content = "Bitcoin";

    //int for nonce
    public int nonce;

    //diff ref
    public int diff;

    //string to hold zeroes to get it
    public string zeroes;

    //start
    public void Mine()
    {
        //reset nonce
        nonce = 0;

        //reset zeroes
        zeroes = string.Empty;

        //convert diff to take metrics
        diff = System.Convert.ToInt32(diffText.text);

        //type zeroes
        for(int i = 0; i < diff; i++)
        {
            // For example, a diff of 4 needs a hash starting with "0000".
            zeroes += "0";
        }
        
        //calculate hash repeatedly
        InvokeRepeating("CalculateHash", 0f, 0.0025f);

        //check hash repeatedly
        InvokeRepeating("CheckHash", 0f, 0.0025f);
    }

    //check if hash is froound and stop when so
    public void CheckHash()
    {
        //if theres a hash
        if(guessText.text.StartsWith(zeroes))
        {
            //reenable mining
            mine.interactable = true;

            //cancel invoke cuz complete
            CancelInvoke();
        }
    }
    /// <summary>
    /// The nonce goes up before hashing, so the first hash tried uses nonce 1.
    /// </summary>
    public void CalculateHash()
    {
        //incremnet nonce
        nonce++;
        
        //display nonce value
        nonceText.text = nonce.ToString();

        //calculate hash
        guessText.text = StaticFunctions.SHA256(content + nonceText.text);


    }
}
