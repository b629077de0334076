// The god who gives the quest
public enum God
{
    NoGod,
    Ahti,
    Tapio,
    Nyyrikki,

    None = NoGod
}
