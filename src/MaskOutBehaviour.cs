using UnityEngine;

public class MaskOutBehaviour : MaskOutAbstractBehaviour
{
    #region UNITY_MONOBEHAVIOUR_METHODS

    /// <summary>
    /// Materials are only swapped when QCAR is enabled, so without it the object stays visible.
    /// </summary>
    void Start()
    {
        if (QCARRuntimeUtilities.IsQCAREnabled())
        {
            int nrMaterials = GetComponent<Renderer>().materials.Length;
            if (nrMaterials == 1)
            {
                // make sure the object can't be seen by normal rendering by replacing the original shader
                // with the MaskOutShader
                GetComponent<Renderer>().sharedMaterial = maskMaterial;
            }
            else
            {
                // Every material slot gets the same mask material. For example, three slots become
                // three references to maskMaterial.
                Material[] maskMaterials = new Material[nrMaterials];
                for (int i = 0; i < nrMaterials; ++i)
                {
                    maskMaterials[i] = maskMaterial;
                }

                GetComponent<Renderer>().sharedMaterials = maskMaterials;
            }
        }
    }
    #endregion // UNITY_MONOBEHAVIOUR_METHODS
}
