/// <summary>
/// The four body types of shoppers and zombies; LevelController picks their looks by it.
/// </summary>
public enum Person
{
    Man,
    Woman,
    FatMan,
    FatWoman
}
