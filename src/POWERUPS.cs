/// <summary>
/// Power-ups; coin chance and double coin each have a base entry plus four upgrade levels.
/// </summary>
public enum POWERUPS
{ 
    COIN_CHANCE,
    COIN_CHANCE_U1,
    COIN_CHANCE_U2,
    COIN_CHANCE_U3,
    COIN_CHANCE_U4,

    DOUBLE_COIN,
    DOUBLE_COIN_U1,
    DOUBLE_COIN_U2,
    DOUBLE_COIN_U3,
    DOUBLE_COIN_U4,
    
    COIN_MAGNET,
    METEOR_DEFENCE,
    OBSTICLE_DEFENCE,
    NOTIME,
    TRIPLE_JUMP,
}
