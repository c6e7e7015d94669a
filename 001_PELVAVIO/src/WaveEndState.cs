/// <summary>
/// Records how a wave ended: none, player flockers won, or player flockers lost.
/// </summary>
public enum WaveEndState
{
    None,
    PlayerFlockersWon,
    PlayerFlockersLost
}
