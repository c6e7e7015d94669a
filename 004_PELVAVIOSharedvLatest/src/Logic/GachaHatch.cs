/*
 * Makes a weighted random draw from the hatch results of one hatch type. The constructor filters
 * the pool through BalancingHelper's GetBalancingDataList and sums the Probability weights once.
 * HatchAnEgg then draws in [0, total) and walks the pool, subtracting weights until the remainder
 * fits within one entry's weight.
 */
using System;
using System.Collections.Generic;
using Chimera.Library.Components.Interfaces;
using PELVAVIO.Shared.vLatest.BalancingData;

namespace PELVAVIO.Shared.vLatest.Logic
{
	public class GachaHatch
	{
		private static readonly Random m_random = new Random();

		private readonly ILogger m_logger;

		private string m_hatchType;
		private List<HatchResultBalancingData> m_gachaPool;

		private float m_maxProbability = 0;

		public GachaHatch(string hatchType, IBalancingDataProvider<HatchResultBalancingData> balancing, ILogger logger)
		{
			m_hatchType = hatchType;
			m_logger = logger;
			m_gachaPool = balancing.GetBalancingDataList(m_hatchType);

			if (m_gachaPool == null || m_gachaPool.Count == 0)
			{
				m_logger.Error(GetType(), "Gacha Pool for " + hatchType + " is empty");
			}
			else
			{
				foreach (HatchResultBalancingData data in m_gachaPool)
					m_maxProbability += data.Probability;
			}
		}

		public bool IsHatchValid()
		{
			return !(m_gachaPool == null || m_gachaPool.Count == 0);
		}

		public HatchResultBalancingData HatchAnEgg()
		{
			HatchResultBalancingData result = null;
			if (m_gachaPool != null && m_gachaPool.Count > 0)
			{
				// Starting from the first entry means a draw that rounding leaves above every
				// weight still returns a result. Example: weights 2 and 5 give a total of 7; with
				// a draw of 3, 3 > 2 leaves 1, and 1 ≤ 5 picks the second entry.
				result = m_gachaPool[0];
				float random = (float)(m_random.NextDouble() * m_maxProbability);
				foreach (HatchResultBalancingData data in m_gachaPool)
				{
					if (random > data.Probability)
						random -= data.Probability;
					else
					{
						result = data;
						break;
					}
				}
			}
			else
				m_logger.Error(GetType(), "gacha pool is empty or null");

			return result;
		}
	}
}
