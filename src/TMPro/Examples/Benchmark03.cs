/*
 * Spawns NumberOfNPC text objects when the scene starts. Each one is placed at the world origin
 * and shows a yellow "@" at font size 96. SpawnType 0 builds TextMeshPro components, and any other
 * value builds legacy TextMesh components that draw with TheFont.
 */
using UnityEngine;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType = 0;
        public int NumberOfNPC = 12;
        public Font TheFont;

        void Awake()
        {
        }


        // Use this for initialization
        void Start()
        {
            for (int i = 0; i < NumberOfNPC; i++)
            {
                // Only 0 selects TextMeshPro. Values such as 1 or -1 both take the TextMesh
                // branch.
                if (SpawnType == 0)
                {
                    // TextMeshPro - Instantiate new Text Object.
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMeshPro text = go.AddComponent<TextMeshPro>();
                    text.alignment = TextAlignmentOptions.Center;
                    text.fontSize = 96;
                    text.text = "@";
                    text.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    // Normal Text
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMesh text = go.AddComponent<TextMesh>();
                    // A TextMesh draws through its Renderer's material, so the font's material is
                    // set there as well as on the font property. TheFont must be assigned, or this
                    // line dereferences null.
                    text.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    text.font = TheFont;
                    text.anchor = TextAnchor.MiddleCenter;
                    text.fontSize = 96;
                    text.color = new Color32(255, 255, 0, 255);
                    text.text = "@";
                }
            }
        }
    }
}
