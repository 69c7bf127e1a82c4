/*
 * Runs a key, address and signature demo from UI buttons. CreateWallet makes a hex private key and
 * derives the public key by adding a hidden addressSpecialNumber. It also builds the address from
 * StaticFunctions.SHA1 of both keys. Sign adds the private key, a number taken from the message's
 * Md5Bytes, and a hidden signatureSpecialNumber. Verify rebuilds that sum from the public key and
 * compares. Verify reads both hidden numbers from fields, so CreateWallet and Sign must run first.
 */
using UnityEngine;
using TMPro;

public class Wallet : MonoBehaviour
{
    public GameObject[] parts;
    public Camera cam;
    public Color invalidSignatureBG;
    public Color validSignatureBG;
    public Color normalBG;
    public TMP_InputField messageText;
    public TMP_InputField messageTextTwo;
    public TMP_InputField privateKeyText;
    public TMP_InputField privateKeyTextTwo;
    public TMP_InputField publicKeyText;
    public TMP_InputField publicKeyTextTwo;
    public TMP_InputField signatureText;
    public TMP_InputField signatureTextTwo;
    public TMP_InputField addressText;
    public string privateKey;
    public string publicKey;
    public string address;
    public string message;
    public byte[] messageByte;
    public string messageBinary;
    public int messageInt;
    public string signature;
    int addressSpecialNumber;
    int signatureSpecialNumber;

    public void CreateWallet()
    {
        // Random.Range with int arguments excludes the maximum, so the value lies in 99999 to
        // 9999999.
        addressSpecialNumber = Random.Range(99999,10000000);
        privateKey = StaticFunctions.GetRandomHexNumber(5);
        // The private key is parsed as hex, then the offset is added. For example, key "00010"
        // (16) with offset 100000 gives DecimalToHex(100016).
        publicKey = StaticFunctions.DecimalToHex(System.Convert.ToInt32(privateKey,16) + addressSpecialNumber);
        address = 'B' + StaticFunctions.SHA1(publicKey+privateKey);
        privateKeyText.text = privateKey;
        privateKeyTextTwo.text = privateKey;
        addressText.text = address;
        publicKeyText.text = publicKey;
        publicKeyTextTwo.text = publicKey;
        cam.backgroundColor = normalBG;
    }

    public void ViewPart(GameObject part)
    {
        // Every iteration hides all parts and then shows part again, so only part stays active. If
        // parts is empty, part is never activated.
        for(int i = 0; i<parts.Length;i++)
        {
            parts[i].SetActive(false);
            part.SetActive(true);
        }
    }

    public void Sign()
    {
        signatureSpecialNumber = Random.Range(99999,10000000);
        message = messageText.text + signatureSpecialNumber;
        messageByte = StaticFunctions.Md5Bytes(message);
        messageBinary = StaticFunctions.ToBinary(messageByte);
        // Base-2 parsing reads a 32-digit string with a leading 1 as a negative int, and Abs makes
        // it positive.
        messageInt = Mathf.Abs(System.Convert.ToInt32(messageBinary,2));
        int privateKeyInt = System.Convert.ToInt32(privateKey,16);
        signature = StaticFunctions.DecimalToHex(privateKeyInt + messageInt + signatureSpecialNumber);
        // The hex text is turned into ASCII bytes before ToBinary, so the field shows the codes of
        // the hex characters, not the number's own bits.
        byte[] asc = System.Text.Encoding.ASCII.GetBytes(signature);
        string binary = StaticFunctions.ToBinary(asc);
        signatureText.text = binary;
        cam.backgroundColor = normalBG;
    }

    public void Verify()
    {
        int publicKeyInt = System.Convert.ToInt32(publicKeyTextTwo.text,16);
        // Undoes CreateWallet's addition, which works only while addressSpecialNumber still
        // belongs to the wallet whose public key is entered.
        int privateKeyInt = publicKeyInt - addressSpecialNumber;
        // Uses the number from the last Sign, so the sums match only when this text equals the
        // text that was signed.
        message = messageTextTwo.text + signatureSpecialNumber;
        messageByte = StaticFunctions.Md5Bytes(message);
        messageBinary = StaticFunctions.ToBinary(messageByte);
        messageInt = Mathf.Abs(System.Convert.ToInt32(messageBinary,2));        
        int signatureCom = privateKeyInt + messageInt + signatureSpecialNumber;
        // Reverses Sign's encoding: binary text becomes ASCII hex characters, which are then
        // parsed as a hex int.
        byte[] byteArray = StaticFunctions.BinaryToBytesArray(signatureTextTwo.text);
        string text = System.Text.Encoding.ASCII.GetString(byteArray);
        int sign = System.Convert.ToInt32(text,16);
        if(signatureCom == sign)
        {
            cam.backgroundColor = validSignatureBG;
        }
        else
        {
            cam.backgroundColor = invalidSignatureBG;
        }
    }

    public void RandomSignature()
    {
        // Encodes a random hex string the same way as Sign, so Verify can parse it but compares it
        // against the computed sum.
        string s = StaticFunctions.GetRandomHexNumber(6);
        byte[] asc = System.Text.Encoding.ASCII.GetBytes(s);
        string binary = StaticFunctions.ToBinary(asc);
        signatureTextTwo.text = binary;
    }

    public void UpdateMessage(bool isFirst)
    {
        // Mirrors one message field into the other so both panels hold the same text. isFirst
        // picks the direction.
        if(isFirst)
        messageTextTwo.text = messageText.text;
        else
        messageText.text = messageTextTwo.text;
    }

    public void UpdateSignature(bool isFirst)
    {
        if(isFirst)
        signatureTextTwo.text = signatureText.text;
        else
        signatureText.text = signatureTextTwo.text;
    }
}
