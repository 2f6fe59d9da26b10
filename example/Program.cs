// The start plays the engine's part: it loads a level, then sends each input line to the scene.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Frame calls this right after dropping the old scene, so it must be set before any level loads,
// or that call hits a null delegate.
Engine.BuildScene = Scene.Build;
// This only records the level, NewYork by default; the next Frame clears the scene and builds it.
Application.LoadLevelAsync(args.Length > 0 ? args[0] : "NewYork");
Engine.RunUntilIdle();
// Reads until end of input, running frames after each line so that its effects play out before the
// next line.
for (string line; (line = Console.ReadLine()) != null; Engine.RunUntilIdle())
{
    // Gives at most three pieces: object, method, and the rest as one argument with its spaces
    // kept. "UI ShowShop" gives two pieces and a null argument.
    string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    // One-word lines do nothing, and neither do unknown object names.
    if (words.Length > 1) GameObject.Find(words[0])?.SendMessage(words[1], words.ElementAtOrDefault(2));
}

// Every level's scene; blank, named materials and meshes stand in for the art.
public static class Scene
{
    /// <summary>
    /// Ignores level, so every level gets the same objects.
    /// </summary>
    public static void Build(string level)
    {
        // FadeManager, AdsAgent and ShopGameplay are all handed these same two hidden covers.
        GameObject loadingScreen = Cover("LoadingScreen"), blackScreen = Cover("BlackScreen");
        var ads = new GameObject("Ads");
        ads.AddComponent<AdsMaster>();
        ads.AddComponent<AdsHandler>();
        ads.AddComponent<AppLovinAdapter>();
        ads.AddComponent<UnityAdsInitializer>();

        GameObject ui = new GameObject("UI"), scrollView = new GameObject("ShopScrollView");
        scrollView.SetActive(false);
        FadeManager fade = ui.AddComponent<FadeManager>();
        fade.LoadingScreen = loadingScreen;
        fade.BlackScreen = blackScreen;
        AdsAgent agent = ui.AddComponent<AdsAgent>();
        agent.loadingScreen = loadingScreen;
        agent.blackScreen = blackScreen;
        ShopGameplay shop = ui.AddComponent<ShopGameplay>();
        shop.loadingScreen = loadingScreen;
        shop.blackScreen = blackScreen;
        shop.shopPanel = new GameObject("ShopPanel");
        shop.shopScrollRect = scrollView;
        ui.AddComponent<ResetScrollRect>().scrollRect = scrollView.AddComponent<ScrollRect>();
        ui.AddComponent<LoadScene>();

        var customization = new GameObject("CarCustomization").AddComponent<CarCustomization>();
        // Materials are named prefix plus index, "Car0 paint 0" to "Car0 paint 3"; set 0 matches
        // Car0 and set 1 matches Car1.
        customization.vehicleMaterials = new[] { Paints("Car0 paint", 4), Paints("Car1 paint", 4) };
        customization.rims = new[] { Model("Rim model 0"), Model("Rim model 1") };
        customization.rimMaterials = new[] { Paints("Rim0 paint", 2), Paints("Rim1 paint", 2) };

        var spawner = new GameObject("PlayerSpawn").AddComponent<SpawnPlayerCar>();
        spawner.transform.position = new Vector3 { y = 0.5f, z = 12f };
        // y = w = 0.7071 are the sine and cosine of 45 degrees, which gives a quarter turn about
        // y.
        spawner.transform.rotation = new Quaternion { y = 0.7071f, w = 0.7071f };
        spawner.cars = new[] { Car("Car0"), Car("Car1") };
    }

    static GameObject Cover(string name)
    {
        var cover = new GameObject(name);
        cover.AddComponent<CanvasGroup>();
        cover.SetActive(false);
        return cover;
    }

    static CarCustomization.MaterialSet Paints(string name, int count) => new CarCustomization.MaterialSet
    {
        materialArray = Enumerable.Range(0, count).Select(i => new Material { name = name + " " + i }).ToArray()
    };

    static GameObject Model(string name)
    {
        var model = new GameObject(name);
        model.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = name };
        return model;
    }

    static GameObject Car(string name)
    {
        var car = new GameObject(name);
        car.AddComponent<CarHealth>();
        CarStats stats = car.AddComponent<CarStats>();
        stats.mesh = car.AddComponent<Renderer>();
        // Rims are separate objects, not components, so Object.Instantiate leaves a copy's rims
        // pointing at these originals, while mesh is remapped to the copy's own Renderer.
        stats.rims = new[] { Model(name + " rim 0"), Model(name + " rim 1") };
        foreach (GameObject rim in stats.rims) rim.AddComponent<Renderer>();
        return car;
    }
}
