/*
 * Plays ambient sound through the audio manager. Init parses text entries into loop and one-shot
 * settings, then starts every listed loop and enables ticking. Each frame, every one-shot's
 * countdown drops by the frame time and, on reaching zero, the sound plays and the countdown
 * restarts with a random wait between its min and max. Loops keep the IDs the audio manager
 * returns, so OnDestroy can stop them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class Soundscape : MonoBehaviour
{ 
    
	bool m_initialized;

    [SerializeField]
    public List<OneShotInstance> m_oneShots = new List<OneShotInstance>();

    [SerializeField]
    public List<LoopInstance> m_loops = new List<LoopInstance>();


    void Update()
    {
		// Nothing ticks until StartLoops has run from Init.
		if(!m_initialized)
			return;
		
	  	for (int i = 0; i < m_oneShots.Count; i++)
	    {
	      m_oneShots[i].m_currentTime -= Time.deltaTime;
	      if (m_oneShots[i].m_currentTime > 0f)
	      {
	        continue;
	      }

          DIContainer.GetAudioManager().PlayFromAsset(m_oneShots[i].m_asset, 0.0f);
	      
          // E.g. min 5 and max 10 sets a wait of 5 to 10 seconds before the next play.
          m_oneShots[i].m_currentTime = UnityEngine.Random.Range(m_oneShots[i].m_minRepeat, m_oneShots[i].m_maxRepeat);
	    }

    }


	void StartLoops()
	{		
		for (int i = 0; i < m_loops.Count; i++)
		{
                m_loops[i].m_loopID = DIContainer.GetAudioManager().PlayFromAsset(m_loops[i].m_asset.name, m_loops[i].m_source, m_loops[i].m_volume, 3.0f);
		}
	
		m_initialized = true;
	}


	void OnDestroy()
	{
		for (int i = 0; i < m_loops.Count; i++)
		{
                DIContainer.GetAudioManager().StopLoopById(m_loops[i].m_loopID, 0.5f);
	    }
	}

    public void Init(List<string> loops, List<string> oneshots)
    {
        for (int i = 0; i < loops.Count; i++)
		{		  
			string[] parts = null;
			
			parts = loops[i].Replace(" ", String.Empty).Split(new char[] { ',' });
		
			LoopInstance newLoop = new LoopInstance();
			newLoop.m_source = null;
			// The GameObject only carries the name, which StartLoops reads through m_asset.name.
			newLoop.m_asset = new GameObject();
			newLoop.m_asset.name = parts[0];
			if (parts.Length > 1)
			{
				newLoop.m_volume = (float)System.Convert.ToDouble(parts[1]);
			}
			else
			{
				newLoop.m_volume = 1.0f;
			}

            m_loops.Add(newLoop);
		}
		
		for (int i = 0; i < oneshots.Count; i++)
		{
			string[] parts = null;

			parts = oneshots[i].Replace(" ", String.Empty).Split(new char[] { ',' } );


            // A one-shot entry must be "name,volume,min,max"; a malformed one is skipped.
            if (parts.Length != 4) continue;

			OneShotInstance newShot = new OneShotInstance();
			newShot.m_source = null;
			newShot.m_asset = parts[0];
			newShot.m_volume = (float)System.Convert.ToDouble(parts[1]);
			newShot.m_minRepeat = (float)System.Convert.ToDouble(parts[2]);
			newShot.m_maxRepeat = (float)System.Convert.ToDouble(parts[3]);

            m_oneShots.Add(newShot);
		}

		
        StartLoops();
    }
}
