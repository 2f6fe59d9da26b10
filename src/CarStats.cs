/*
 * Holds a car's flags, its body renderer and its rim objects.
 */
using UnityEngine;

public class CarStats : MonoBehaviour
{
    public bool playerCar;
    public bool cantDespawn;
    public Renderer mesh;
    public GameObject[] rims;
}
