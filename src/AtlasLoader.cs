using UnityEngine;

public class AtlasLoader : MonoBehaviour
{
    public UIAtlas[] atlases;
    public int hd_cutoff = 800;

    void Awake()
    {
        // possible values: -hd, -sd
        string suffix = Screen.height >= hd_cutoff ? "-hd" : "-sd";

        foreach (UIAtlas atlas in atlases)
        {
            // replace original atlas with one from Resources (this should be true always)
            string name = atlas.name + suffix;
            GameObject go = (GameObject)Resources.Load("Atlases/" + name);
            // If the resource is missing, that atlas keeps its original content and the loop moves
            // on.
            if (!go)
            {
                Debug.LogError("Failed to load atlas " + name);
                continue;
            }

            UIAtlas target = go.GetComponent<UIAtlas>();
            atlas.replacement = target;
        }
    }
}
