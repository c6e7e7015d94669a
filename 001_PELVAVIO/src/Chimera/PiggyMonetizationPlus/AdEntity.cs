/*
 * Serializable pair of an ad placement name and a status string, held in public fields.
 */
using System;

using UnityEngine;

namespace Chimera.PiggyMonetizationPlus
{
    [Serializable]
    public class AdEntity
    {
        public string placement;
        public string status;

        public AdEntity(string placement, string status)
        {
            this.placement = placement;
            this.status = status;
        }
    }
}
