namespace sudokuplus
{
/// <summary>
/// The player of one game: the name, the difficulty (Easy, Medium or Hard), the arcade level and
/// the game mode (0 classic, 1 arcade).
/// </summary>
public class clsProfile
{
    private string _name = "";
    private string _difficulty;
    private int _level;
    private int _gamemode;

    public bool CreateProfile(string name, string difficulty, int level, int gamemode, ref string errmsg)
    {
        // Only the name is checked: an arcade save holds a level and no difficulty.
        if (name == null || name.Trim() == "")
        {
            errmsg = "Please enter the player's name!";
            return false;
        }
        _name = name;
        _difficulty = difficulty;
        _level = level;
        _gamemode = gamemode;
        return true;
    }

    public string GetName()
    {
        return _name;
    }

    public string GetDifficulty()
    {
        return _difficulty;
    }

    public int GetLvl()
    {
        return _level;
    }

    public int GetGameMode()
    {
        return _gamemode;
    }

    public void SetLvl(int level)
    {
        _level = level;
    }

    public void SetDifficuty(string difficulty)
    {
        _difficulty = difficulty;
    }
}
}
