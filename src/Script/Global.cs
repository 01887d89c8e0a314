/*
 * Holds the game's shared static state: current level, ending flag, elapsed time and one counter
 * per kind of item still present. Items call Item with their display name, +1 on spawn and -1 when
 * eaten. CheckNextLevel then advances the level once every counter in the current level's group is
 * zero. Reset clears the counters, level and ending flag. Escape resets before reloading or
 * quitting.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class Global : MonoBehaviour {
    [System.NonSerialized()]
    public static bool ending = false;
    [System.NonSerialized()]
    public static float timeTaken = 0;
    [System.NonSerialized()]
    public static int level = 0;
    [System.NonSerialized()]
    public static int peas = 0;
    [System.NonSerialized()]
    public static int steaks = 0;
    [System.NonSerialized()]
    public static int potatoes = 0;
    [System.NonSerialized()]
    public static int drinks = 0;
    [System.NonSerialized()]
    public static int smallPlates = 0;
    [System.NonSerialized()]
    public static int largePlates = 0;
    [System.NonSerialized()]
    public static int steakKnives = 0;
    [System.NonSerialized()]
    public static int knives = 0;
    [System.NonSerialized()]
    public static int forks = 0;
    [System.NonSerialized()]
    public static int glasses = 0;
    [System.NonSerialized()]
    public static int tables = 0;
    [System.NonSerialized()]
    public static int chairs = 0;
    [System.NonSerialized()]
    public static int menus = 0;
    [System.NonSerialized()]
    public static int restaurants = 0;
    
    /// <summary>
    /// Names not matched here are ignored, so such an item never holds up a level; e.g. ("A PEA",
    /// 1) raises peas by one.
    /// </summary>
    public static void Item(string itemName, int number) {
        if(itemName == "A PEA") peas += number;
        else if(itemName == "A PIECE OF STEAK") steaks += number;
        else if(itemName == "A POTATO") potatoes += number;
        else if(itemName == "YOUR SODA") drinks += number;
        else if(itemName == "YOUR SMALL PLATE") smallPlates += number;
        else if(itemName == "YOUR PLATE") largePlates += number;
        else if(itemName == "YOUR STEAK KNIFE") steakKnives += number;
        else if(itemName == "YOUR KNIFE") knives += number;
        else if(itemName == "YOUR FORK") forks += number;
        else if(itemName == "YOUR GLASS") glasses += number;
        else if(itemName == "A TABLE") tables += number;
        else if(itemName == "A CHAIR") chairs += number;
        else if(itemName == "THE MENU") menus += number;
        else if(itemName == "THE RESTAURANT") restaurants += number;
    }
    
    /// <summary>
    /// The checks run in sequence without else, so one call can pass several levels: at level 1
    /// with every counter at zero it goes 1→2→3→4 and sets ending. It returns true if any advance
    /// happened.
    /// </summary>
    public static bool CheckNextLevel() {
        bool nextLevelStarted = false;
        if(level == 1) {
            if(peas + steaks + potatoes + drinks == 0) {
                level = 2;
                nextLevelStarted = true;
            }
        }
        if(level == 2) {
            if(menus + glasses + forks + knives + steakKnives + largePlates + smallPlates == 0) {
                level = 3;
                nextLevelStarted = true;
            }
        }
        if(level == 3) {
            if(chairs + tables == 0) {
                level = 4;
                ending = true;
                nextLevelStarted = true;
            }
        }
        return nextLevelStarted;
    }
    
    /// <summary>
    /// timeTaken is left unchanged, so a value read after Reset is still the finished run's time.
    /// </summary>
    public static void Reset() {
        peas = 0;
        steaks = 0;
        potatoes = 0;
        drinks = 0;
        smallPlates = 0;
        largePlates = 0;
        steakKnives = 0;
        knives = 0;
        forks = 0;
        glasses = 0;
        tables = 0;
        chairs = 0;
        menus = 0;
        restaurants = 0;
        level = 0;
        ending = false;
    }
    
    public static void Escape() {
        Reset();
        // In the editor or web player it reloads "world" instead, since Application.Quit has no
        // effect there.
        if(Application.isWebPlayer || Application.isEditor) {
            SceneManager.LoadScene("world");
        }
        else {
            Application.Quit();
        }
    }
}
