/*
 * Runs the garage car picker. Awake collects every CarToggleHolder under the toggle group,
 * including inactive ones. It wires the first settings.cars.Count toggles to
 * MenuCarManager.SelectCar and gives each one that car's icon. UpdateUI, called by MenuCarManager,
 * hides surplus toggles, dims unavailable cars, checks the selected car and marks the player's
 * car. It then shows at most one of the select button, buy label or tuning button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour
{
    public ToggleGroup carToggleGroup;
    [HideInInspector]
    public CarToggleHolder[] carToggles = new CarToggleHolder[0];

    [Space]
    public GUIGroup selectCarButton;
    public GUIGroup buyCarLabel;
    public GUIGroup tuningButton;

    private CarSettings settings;
    private MenuCarManager menu;


    private void Awake()
    {
        carToggles = carToggleGroup.GetComponentsInChildren<CarToggleHolder>(true);
        menu = FindObjectOfType<MenuCarManager>();
        settings = CarSettings.Instance;

        int index = 0;
        foreach (var toggle in carToggles)
        {
            // Each lambda gets its own copy of the index. Capturing the shared index instead would
            // make every toggle select carToggles.Length.
            int cIndex = index;
            toggle.toggle.isOn = false;

            if (cIndex < settings.cars.Count)
            {
                // Only switching a toggle on selects a car; the off event from the previously
                // checked toggle does nothing.
                toggle.toggle.onValueChanged.AddListener(value => { if (value) menu.SelectCar(cIndex); });
                (toggle.toggle.targetGraphic as Image).sprite = settings.cars[cIndex].icon;
                (toggle.toggle.graphic as Image).sprite = settings.cars[cIndex].icon;
            }

            ++index;
        }

        selectCarButton.gameObject.SetActive(false);
        buyCarLabel.gameObject.SetActive(false);
        tuningButton.gameObject.SetActive(false);
    }

    private void Start()
    {
        
    }

    public void UpdateUI()
    {
        for (int i = 0; i < carToggles.Length; i++)
        {
            CarToggleHolder toggle = carToggles[i];
            var t = toggle.toggle;
            t.gameObject.SetActive(i < settings.cars.Count);

            if (i < settings.cars.Count)
            {
                Color color = t.targetGraphic.color;
                // Unavailable cars are drawn at 30% opacity.
                color.a = settings.cars[i].Available ? 1 : 0.3f;
                t.targetGraphic.color = color;
                t.isOn = i == menu.SelectedCar;


                toggle.defaultCarCheckmark.SetVisible(i == menu.PlayerCar);
            }
        }
        // Selected car is not the player's and is available: select button. Not the player's and
        // unavailable: buy label. The player's and available: tuning. The player's but
        // unavailable: nothing shows. SelectedCar must be a valid index into settings.cars.
        selectCarButton.SetVisible(menu.SelectedCar != menu.PlayerCar && settings.cars[menu.SelectedCar].Available);
        buyCarLabel.SetVisible(menu.SelectedCar != menu.PlayerCar && !settings.cars[menu.SelectedCar].Available);
        tuningButton.SetVisible(menu.SelectedCar == menu.PlayerCar && settings.cars[menu.SelectedCar].Available);
    }
}
