/*
 * Declares three hint enums: the kind of hint, the screen a hint's action goes to, and the
 * condition that shows it. In each enum the first member (Generic or None) is 0 and so the default
 * value.
 */
namespace PELVAVIO.Shared.vLatest.BalancingData
{
	public enum HintType
	{
        Generic,
        Dynamic,
        Hidden
	}

    public enum HintActionType
    {
        None, 
        GoToMap, 
        GoToTeam, 
        GoToFusion, 
        GoToEvolution, 
        GoToGacha, 
        GoToClan,
    }

    public enum HintCondition
    {
        None,
        
        //generic
        BirdLevelUp, 

        //dynamic
        BirdEvolve, 
        BirdEvolveNoMaterial, 
        FreeGachaAvailable, 
        CanBuyGacha, 
        CanJoinClan, 
        CanActivateClanPerk, 
        OncePerSession, 
        SingleColorTeam, 
        NoRegionBirdInTeam,
    }


}
