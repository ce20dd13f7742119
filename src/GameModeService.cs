/*
 * Keeps the current and previous game mode as ints in PlayerPrefs, each defaulting to UI_MODE when
 * its key is missing; setting a new current mode first copies the old one into the last-mode key.
 */
using UnityEngine;

public class GameModeService : IGameModeService {
    public static string GAME_MODE_KEY = "GAME_MODE_KEY";
    public static string LAST_GAME_MODE_KEY = "LAST_GAME_MODE_KEY";
    /// <summary>
    /// Each mode is a distinct bit (1, 2, 4, 8).
    /// </summary>
    public const int UI_MODE = 1 << 0;
    public const int NORMAL_MODE = 1 << 1;
    public const int CHALLANGE_MODE = 1 << 2;
    public const int EVENT_MODE = 1 << 3;

    public int GetCurrentGameMode() {
        if (!PlayerPrefs.HasKey(GAME_MODE_KEY))
            PlayerPrefs.SetInt(GAME_MODE_KEY, UI_MODE);

        int gameMode = PlayerPrefs.GetInt(GAME_MODE_KEY);
        return gameMode;
    }

    public void SetCurrentGameMode(int currentGameMode) {
        // Read before the write below, or the last mode would equal the new mode.
        int lastGameMode = GetCurrentGameMode();
        SetLastGameMode(lastGameMode);

        PlayerPrefs.SetInt(GAME_MODE_KEY, currentGameMode);
    }

    public int GetLastGameMode() {
        if (!PlayerPrefs.HasKey(LAST_GAME_MODE_KEY))
            PlayerPrefs.SetInt(LAST_GAME_MODE_KEY, UI_MODE);

        int lastGameMode = PlayerPrefs.GetInt(LAST_GAME_MODE_KEY);
        return lastGameMode;
    }

    public void SetLastGameMode(int inGameMode) {
        PlayerPrefs.SetInt(LAST_GAME_MODE_KEY, inGameMode);
    }
}
