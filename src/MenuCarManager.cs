/*
 * Drives the garage car display. Start makes sure a default car id is saved, falling back to the
 * first car, and sets SelectedCar and PlayerCar to its index. It then spawns each car's garage
 * model under carPlace with tuning loaded, hides them, and shows the selected one. SelectCar and
 * MarkCarAsDefault change the state and then refresh MainMenuUI.
 */
using UnityEngine;

public class MenuCarManager : MonoBehaviour
{
    public Transform carPlace;

    public int SelectedCar { get; set; }
    public int PlayerCar { get; set; }

    private CarSettings settings;
    private MainMenuUI ui;

    private void Start()
    {
        settings = CarSettings.Instance;
        ui = FindObjectOfType<MainMenuUI>();

        if (string.IsNullOrEmpty(GameState.DefaultCar) && settings.cars.Count > 0)
            GameState.DefaultCar = settings.cars[0].id;

        // If the saved id matches no car, both indices keep their default of 0.
        for (int i = 0; i < settings.cars.Count; i++)
            if (settings.cars[i].id.Equals(GameState.DefaultCar))
                SelectedCar = PlayerCar = i;


        for (int i = 0; i < settings.cars.Count; i++)
        {
            // Models become children of carPlace in settings order, so child i is car i. SelectCar
            // relies on carPlace having no other children.
            GameObject model = settings.cars[i].InstantiateGarageModel(carPlace.position, carPlace.rotation, carPlace);
            TuningController tuning = model.GetComponent<TuningController>();
            tuning.Initialize();
            tuning.Load();
            model.SetActive(false);
        }
        SelectCar(SelectedCar);
    }

    public void SelectCar(int index)
    {
        for (int i = 0; i < carPlace.childCount; i++)
            carPlace.GetChild(i).gameObject.SetActive(i == index);

        // Only a real switch moves the model back to carPlace and kills its engine. The first call
        // from Start passes the current index, so nothing is reset.
        if (SelectedCar != index)
        {
            carPlace.GetChild(index).position = carPlace.position;
            carPlace.GetChild(index).GetComponent<RCC_CarControllerV3>().KillEngine();
        }

        SelectedCar = index;

        ui.UpdateUI();
    }

    public void MarkCarAsDefault()
    {
        PlayerCar = SelectedCar;
        // Persisted through GameState, so the in-game scene loads this car as the default.
        GameState.DefaultCar = settings.cars[PlayerCar].id;
        ui.UpdateUI();
    }
}
