/*
 * A component holding only a private flag that starts false.
 */
using UnityEngine;

public class MusicJack : MonoBehaviour
{
	private bool musicStarted = false;
}
