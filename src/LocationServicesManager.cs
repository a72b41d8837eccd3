/*
 * Holds the last known on/off state of the device location services. It starts the service and
 * reads its status each frame. SetStatus sets it to true for Running and to false for Failed or
 * Stopped, and raises locationServiceStatusChangeEvent when the state first becomes known or
 * changes. Any other status, such as Initializing, leaves the previous value in place.
 */
using UnityEngine;

/// <summary>
/// Observador del estado de los servicios de Localización (GPS)
/// </summary>
public class LocationServicesManager : MonoBehaviorSingleton<LocationServicesManager> 
{
    
    /// <summary>
    /// Stays false until SetStatus first reports Running.
    /// </summary>
    bool lastState;
    bool known;
    public bool State {
        get { 

            return lastState;
        }
    }

    /// <summary>
    /// Delegado
    /// </summary>
    /// <param name="state">Estado</param>
	public delegate void OnLocationServiceStatusChange ( bool state ) ;

    /// <summary>
    /// Evento cuando el estado de la localización cambia
    /// </summary>
    public event OnLocationServiceStatusChange locationServiceStatusChangeEvent;

    protected override void Initialize()
    {
		base.Initialize();
		Input.location.Start();
    }

    void Update()
    {
        RefreshState();
    }

    /// <summary>
    /// Inicializa el estado
    /// </summary>
    /// <param name="status">Estado de los servicios de localización</param>
    public void SetStatus( LocationServiceStatus status )
    {
        bool wasKnown = known;
        bool previous = lastState;
        if ( status == LocationServiceStatus.Running )
        {
            lastState = true;
            known = true;
        }
        else if(
                status == LocationServiceStatus.Failed || 
                status == LocationServiceStatus.Stopped
                )
        {
            lastState = false;
            known = true;
        }

        if ( known && ( !wasKnown || previous != lastState ) && locationServiceStatusChangeEvent != null )
        {
            locationServiceStatusChangeEvent( lastState );
        }
    }

    void RefreshState()
    {
        SetStatus( Input.location.status );
    }

}
