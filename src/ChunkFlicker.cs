/*
 * Drives a per-frame flicker of a level material, like a failing neon sign. It waits one to two
 * seconds, then toggles the material's _DiffuseIntensity between 0.1 and 1 a few times, playing a
 * random neon sound on each toggle. It then restores full intensity and starts over. All timing
 * comes from adding up Time.deltaTime, so the owner must call Flicker once every frame.
 */
using UnityEngine;

public class ChunkFlicker
{
	private enum FlickerState
	{
	   Start,
	   Wait,
	   Flickering
	}
	
	/// <summary>
	/// The object starts in Wait with waitTime at zero, so the first frame with a positive
	/// deltaTime goes straight into flickering; later cycles pass through Start, which picks a
	/// random wait.
	/// </summary>
	private	FlickerState 	flickeringState = FlickerState.Wait;
	private float flickerAccumTime;
	private float waitTime;
	private float flickerTime;
	private float flickToValue;
	private bool flickerLow;
	private int flickCount = 0;
		
	public void Flicker(Material lvlMaterial)
	{
		switch (this.flickeringState)
		{
		    // reset the timer
		    case FlickerState.Start:
		    {
		        // Float Random.Range includes both ends, so each wait lasts between 1 and 2
		        // seconds.
		        waitTime = UnityEngine.Random.Range(1f, 2f);
		        flickeringState = FlickerState.Wait;
                flickerAccumTime = 0;
		        break;
		    }
			// glow for sometime
			case FlickerState.Wait:
			{
                flickerAccumTime += Time.deltaTime;
				if (flickerAccumTime > waitTime)
				{
                    flickerAccumTime = 0;
                    
                    // The first toggle of a cycle waits 0.2 s; every later toggle waits 0.1 s (set
                    // after each toggle below).
                    flickerTime = 0.2f;
                    flickToValue = 0.1f;
					flickCount = 0;
					
					flickeringState = ChunkFlicker.FlickerState.Flickering;					
				}
				break;
			}
			
			case FlickerState.Flickering:
			{
                flickerAccumTime += Time.deltaTime;
				if (flickerAccumTime > flickerTime)
				{
					flickerLow = !flickerLow;
					flickCount++;
					
					// Trace of one cycle: counts 1, 2 and 3 set 0.1, 1 and 0.1, and count 4
					// restores 1 and returns to Start; flickerLow flips four times, so it is false
					// again when the next cycle begins.
					if (flickCount < 4)
					{
						float val = (flickerLow) ? flickToValue : 1f;
						
						if (lvlMaterial != null)
						{
							lvlMaterial.SetFloat("_DiffuseIntensity", val);
						}
						
                        // Integer Random.Range excludes its upper bound, so this yields 0, 1 or 2
                        // with equal odds, stored as a float and compared exactly.
                        float randNeon = UnityEngine.Random.Range(0, 3);
                        if (randNeon == 0)
                        {
                            SoundManager.PlaySound<SndId>(SndId.SND_NEON_1);
                        }
                        else if (randNeon == 1)
                        {
                            SoundManager.PlaySound<SndId>(SndId.SND_NEON_2);
                        }
                        else if (randNeon == 2)
                        {
                            SoundManager.PlaySound<SndId>(SndId.SND_NEON_3);
                        }	
					}
					else
					{
                        if (lvlMaterial != null)
                        {
                            lvlMaterial.SetFloat("_DiffuseIntensity", 1f);
                        }
						flickeringState = ChunkFlicker.FlickerState.Start;
					}

				    flickerAccumTime = 0;
					
					flickerTime = 0.1f;
				}							
				break;
			}
		}			
	}

}
