using UnityEngine;

/// <summary>
/// One car of CarSettings; prefab is the Resources path of its model.
/// </summary>
[System.Serializable]
public class CarState
{
    public enum LockType
    {
        FREE = 0,
        PURCHASE = 1
    }

    public string id;
    public LockType lockType;
    /// <summary>
    /// Minutes from buying the car until it is delivered.
    /// </summary>
    public float deliverMinutes;
    public Sprite icon;
    public string prefab;
    public TuningConfig tuning = new TuningConfig();

    public bool Available
    {
        get { return CarManager.IsCarDelivered(this); }
    }

    /// <summary>
    /// A network model is created through the multiplayer service, which places it at the root.
    /// </summary>
    public GameObject InstantiateGameModel(Vector3 position, Quaternion rotation, Transform parent = null, bool network = false)
    {
        GameObject model = network
            ? PhotonNetwork.Instantiate(prefab, position, rotation, 0)
            : Object.Instantiate(Resources.Load<GameObject>(prefab), position, rotation, parent);
        model.GetComponent<CarStateHolder>().state = this;
        return model;
    }

    public GameObject InstantiateGarageModel(Vector3 position, Quaternion rotation, Transform parent)
    {
        return InstantiateGameModel(position, rotation, parent);
    }
}
