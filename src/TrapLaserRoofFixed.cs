/*
 * Adds nothing to ItemTrap; it keeps the base trap type, layer and trigger routing.
 */
using UnityEngine;

public class TrapLaserRoofFixed : ItemTrap
{
}
