using UnityEngine;

/// <summary>
/// A trailer that the current car hooks up by reaching its hitch, this object's trigger; while
/// connected it rides with the car.
/// </summary>
public class Trailer : ColliderTrigger
{
    public delegate void ConnectionDelegate(Trailer trailer, bool isConnected);
    public event ConnectionDelegate onConnectionStateChanged;

    private TrailerConnection connection;
    private GameController gameController;

    public TrailerConnection Connection
    {
        get
        {
            if (connection == null)
                connection = new TrailerConnection(this);
            return connection;
        }
    }

    public bool IsConnected
    {
        get { return Connection.Car != null; }
    }

    protected override void Awake()
    {
        base.Awake();
        gameController = FindObjectOfType<GameController>();
    }

    protected override void OnTriggerEnter(Collider c)
    {
        base.OnTriggerEnter(c);

        RCC_CarControllerV3 car = c.GetComponentInParent<RCC_CarControllerV3>();
        if (!IsConnected && car && car == gameController.CurrentCar.controller)
            Connection.Connect(car.transform);
    }

    private void OnConnectionStateChanged(bool isConnected)
    {
        if (onConnectionStateChanged != null)
            onConnectionStateChanged(this, isConnected);
    }

    public class TrailerConnection
    {
        private readonly Trailer trailer;

        public Transform Car { get; private set; }

        public TrailerConnection(Trailer trailer)
        {
            this.trailer = trailer;
        }

        public void Connect(Transform car)
        {
            Car = car;
            trailer.transform.SetParent(car);
            trailer.OnConnectionStateChanged(true);
        }

        /// <summary>
        /// Unhooks the trailer and puts it under parent; does nothing while it is not connected.
        /// </summary>
        public void Disconnect(Transform parent)
        {
            if (Car == null)
                return;
            Car = null;
            trailer.transform.SetParent(parent);
            trailer.OnConnectionStateChanged(false);
        }
    }
}
