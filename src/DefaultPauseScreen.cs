using UnityEngine;

/// <summary>
/// The pause screen hides the battle HUD while it is open; ResumeGame shows it again.
/// </summary>
public class DefaultPauseScreen : PauseScreen
{
    public static GameObject hud;

    void OnEnable()
    {
        // Find sees active objects only, so a HUD hidden by an earlier pause is kept as it was.
        GameObject found = GameObject.FindGameObjectWithTag("HUD");
        if (found != null)
        {
            hud = found;
        }
        if (hud != null)
        {
            hud.SetActive(false);
        }
    }
}
