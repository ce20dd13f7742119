using UnityEngine;

/// <summary>
/// Flight mode: started by a Flightstarter (STATUS_FLIGHT_STATRTER), the player flies high above
/// the road while its energy (0 to 1) lasts; energy bottles refill it, FlightEnd or an empty tank
/// brings it down.
/// </summary>
public class FlightStatus : MonoBehaviour
{
    public float flightHeight = 8f;
    // Energy used per second before the skill discount.
    public float consumption = 0.1f;

    private float energy;
    // Energy used per second in this flight, skill discount taken off.
    private float drain;

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, NotificationConstant.STATUS_FLIGHT_STATRTER);
    }

    void FlightStatrter()
    {
        Player player = Player.sharedPlayer();
        if (player.isFlight)
        {
            return;
        }
        energy = 1f;
        drain = consumption * (1f - ServiceFactory.SharedFactory.GetSkillService().GetFligthStatusEnergyConsumptionDown());
        player.isFlight = true;
        player.Superjump(flightHeight, 0.6f);
    }

    public void AddFlightEnergy(float value)
    {
        energy = Mathf.Clamp01(energy + value);
    }

    public float GetFlightEnergy()
    {
        return energy;
    }

    public void EndFlight()
    {
        Player player = Player.sharedPlayer();
        if (!player.isFlight)
        {
            return;
        }
        player.isFlight = false;
        energy = 0;
        // Falls back down onto the road.
        player.velocityY = 0;
        player.gravity = -14;
    }

    void Update()
    {
        Player player = Player.sharedPlayer();
        if (player == null || !player.isFlight || player.isPause)
        {
            return;
        }
        // Holds the flight height once the climb is over.
        if (player.velocityY <= 0)
        {
            player.velocityY = 0;
            player.gravity = 0;
        }
        energy -= drain * Player.dt;
        if (energy <= 0)
        {
            EndFlight();
        }
    }
}
