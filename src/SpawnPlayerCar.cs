/*
 * Spawns the player's chosen car at this object's position and rotation when the scene starts, and
 * writes default save data on the first run. The car is marked as the player car that cannot
 * despawn, its health is reset, and then its saved paint is applied. Rims and rim paint are
 * applied only when their keys are saved. Each setter reads the current vehicle index from
 * PlayerPrefs again and uses it to index the arrays on CarCustomization.instance, so that instance
 * must exist before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnPlayerCar : MonoBehaviour
{
    public GameObject[] cars;

    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.HasKey("currentVehicle"))
        {
            SpawnCar();
        } else
        {
            // On first launch, car 0 is owned and selected, and paint 3 is saved and marked as
            // owned, so SpawnCar can find a valid selection.
            PlayerPrefsHelper.SetBool("ownedCars0", true);
            PlayerPrefs.SetInt("currentVehicle", 0);
            PlayerPrefs.SetInt("vehiclePaint0", 3);
            PlayerPrefsHelper.SetBool("vehiclePaint0-3", true);
            SpawnCar();
        }
    }

    void SpawnCar()
    {
        int currentCarIndex = PlayerPrefsHelper.GetInt("currentVehicle");
        GameObject playerCar = Instantiate(cars[PlayerPrefsHelper.GetInt("currentVehicle")]);
        playerCar.transform.position = this.transform.position;
        playerCar.transform.rotation = this.transform.rotation;

        //Apply settings

        playerCar.GetComponent<CarStats>().playerCar = true;
        playerCar.GetComponent<CarStats>().cantDespawn = true;
        playerCar.GetComponent<CarHealth>().Reset();

        SetPurchasedPaint(playerCar);
        // If no rims are saved, the prefab keeps its own rim meshes and materials.
        if(PlayerPrefs.HasKey("vehicleRims" + currentCarIndex))
        {
            SetPurchasedRims(playerCar);
        }
        if (PlayerPrefs.HasKey("vehicleRimPaint" + currentCarIndex))
        {
            SetPurchasedRimPaint(playerCar);
        }
    }

    void SetPurchasedPaint(GameObject playerCar)
    {
        int currentCarIndex = PlayerPrefsHelper.GetInt("currentVehicle");
        Renderer CarMesh = playerCar.GetComponent<CarStats>().mesh;
        // Each car has its own paint key. For example, car 2 reads vehiclePaint2 and uses it as an
        // index into car 2's material array.
        CarMesh.material = CarCustomization.instance.vehicleMaterials[currentCarIndex].materialArray[PlayerPrefsHelper.GetInt("vehiclePaint" + currentCarIndex)];
    }

    void SetPurchasedRims(GameObject playerCar)
    {
        int currentCarIndex = PlayerPrefsHelper.GetInt("currentVehicle");
        int rimIndex = PlayerPrefsHelper.GetInt("vehicleRims" + currentCarIndex);
        foreach(GameObject rim in playerCar.GetComponent<CarStats>().rims)
        {
            // Each rim on the car gets the shared mesh of the chosen rim prefab.
            rim.GetComponent<MeshFilter>().mesh = CarCustomization.instance.rims[rimIndex].GetComponent<MeshFilter>().sharedMesh;
        }
    }

    void SetPurchasedRimPaint(GameObject playerCar)
    {
        //Set Rim Paint
        int currentCarIndex = PlayerPrefsHelper.GetInt("currentVehicle");
         foreach(GameObject rim in playerCar.GetComponent<CarStats>().rims)
         {
            Renderer RimRenderer = rim.GetComponent<Renderer>();
            // The rim-paint material set is chosen by the saved rim index, so the saved paint
            // index refers to that rim type's materials.
            RimRenderer.material = CarCustomization.instance.rimMaterials[PlayerPrefsHelper.GetInt("vehicleRims" + currentCarIndex)].materialArray[PlayerPrefsHelper.GetInt("vehicleRimPaint" + currentCarIndex)];
         }
    }
}
