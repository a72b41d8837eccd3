/*
 * Holds the last known on/off state of the device location services. SetStatus sets it to true for
 * Running and to false for Failed or Stopped. Any other status, such as Initializing, leaves the
 * previous value in place.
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
    }

    /// <summary>
    /// Inicializa el estado
    /// </summary>
    /// <param name="status">Estado de los servicios de localización</param>
    public void SetStatus( LocationServiceStatus status )
    {
        if ( status == LocationServiceStatus.Running )
        {
            lastState = true;
        }
        else if(
                status == LocationServiceStatus.Failed || 
                status == LocationServiceStatus.Stopped
                )
        {
            lastState = false;
        }
    }

    void RefreshState()
    {
    }

}
