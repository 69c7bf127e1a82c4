/*
 * Panel fields that Node.View fills with a node's key and hash.
 */
using UnityEngine;
using TMPro;

public class NodeViewer : MonoBehaviour
{
    public TMP_Text key;
    public TMP_InputField hash;
    public GameObject screen;
}
