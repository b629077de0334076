// Map regions of the encounters; the combat background is chosen by the region.
// QuestLibrary names the regions after the map, CombatController after the backgrounds: the same region is one value.
public enum Regions
{
    FOREST,
    LAKE,
    SWAMP,
    IKUTURSO,
    ELKSWAMP,
    MOUNTAINKING,
    DEADLAND,

    Lakeside = LAKE,
    Bog = SWAMP,
    Swamp = ELKSWAMP,
    DeepWaters = IKUTURSO,
    Mountains = MOUNTAINKING,
    Deadlands = DEADLAND
}
