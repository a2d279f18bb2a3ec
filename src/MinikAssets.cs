/*
 * Store enums: the character roster, good lifetimes, resource kinds and purchase packs.
 */
using Soomla.Store;

public enum MINIKS
{
    /// <summary>
    /// Order matters, because SoomlaInit casts saved purchase indexes to MINIKS.
    /// </summary>
    MINIK, MINI, ALIEN, NOMADY, ALIENTO, 
    ELFY, MADAM, CATTY, CHIKY, MOONKIN,
    HIPSTER, STEAMY, GYDRO, ROSY, 
    MEHANICO, PYRO, SMOKY, ELECTRO, SUNNY, 
    DIABLO, KIARIK, PLASMO, NINJA, JOILY,
    PIKA, SPIDY
}

public enum GOOD_TYPE
{
    LIFE_TIME, LIFE_TIME_UPG, SINGLE_USE
}

public enum RESTYPE
{
    COINS, FIREDEATHS, DISTANCE, SPRINT, PLAYS, CHALLENGE, ADS
}

public enum PACKS
{
    AD, SMALL, MEDIUM, LARGE, MINIKS
}
