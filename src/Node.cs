/*
 * Each node recomputes its hash every frame. An inner node hashes its two children's hashes joined
 * together, and a leaf hashes its transaction's data, so an edited transaction changes the hashes
 * above it. A changed hash tints the node with colorChange until View restores origColor and shows
 * the key and hash.
 */
using UnityEngine;
using UnityEngine.UI;
public class Node : MonoBehaviour
{
    //reference to color change
    public Color colorChange;
    public Color origColor;

    public string hash;
    public string data;
    public string key;

    public Node leftNode;
    public Node rightNode;

    public bool isLeaf;

    public Transaction transaction;

    public NodeViewer viewer;

    private bool okay;

    public string Hash
    {
        get
        {
            return hash;
        }
        set
        {
            // okay is false for half a second after Awake, so hashes set during startup never tint
            // the node.
            if (okay)
            {
                if (value != hash)
                {
                    OnChange();
                }
            }
            hash = value;

        }
    }

    void Awake()
    {
        Invoke("Okay", .5f);
    }

    public void Okay()
    {
        okay = true;
    }

    void Update()
    {
        if(!isLeaf)
        {
            data = leftNode.hash + rightNode.hash;
        }
        else
        {
            data = transaction.data;
        }
        
        Hash = StaticFunctions.SHA256(data);
    }

    public void OnChange()
    {
        GetComponent<Image>().color = colorChange;
    }

    public void View()
    {
        GetComponent<Image>().color = origColor;
        viewer.screen.SetActive(true);
        viewer.gameObject.SetActive(true);
        viewer.key.text = key;
        viewer.hash.text = hash;
    }
}
