/*
 * Holds paint material sets, rim models and rim material sets; Awake publishes the object as the
 * static instance.
 */
using UnityEngine;

public class CarCustomization : MonoBehaviour
{
    [System.Serializable]
    public class MaterialSet
    {
        public Material[] materialArray;
    }

    public static CarCustomization instance;
    public MaterialSet[] vehicleMaterials;
    public GameObject[] rims;
    public MaterialSet[] rimMaterials;

    void Awake()
    {
        instance = this;
    }
}
