/*
 * This is the main menu. It switches between the start, settings and help panels and loads one of
 * three game scenes. On start it loads a JSON save file into the two sliders and the best scores,
 * creating the file with defaults if it is missing. Slider positions are read every frame: 0 means
 * on and 1 means off, for both sound effects and start music. Settings are written back when the
 * player leaves the settings panel. Menu buttons, except Quit, briefly activate a click-sound
 * object.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public class NorlaLix : MonoBehaviour
{
    public Button Button_game1;
    public Button Button_game2;
    public Button Button_game3;
    public Button Button_set;
    public Slider Slider_fx;
    public Slider Slider_music;
    public Button Button_set_back;
    public GameObject Music_start;
    public GameObject Music_game1;
    public GameObject Music_game2;
    public GameObject Music_game3;
    public GameObject Music_button;
    public Button Button_help;
    public Button Button_help_back;
    public Button Button_quit;
    public GameObject Panel_start;
    public GameObject Panel_set;
    public GameObject Panel_help;

    /// <summary>
    /// These are read from the save file and written back unchanged. Nothing in this class changes
    /// them.
    /// </summary>
    private int bestscore_game1 = 0;
    private int bestscore_game2 = 0;
    private int bestscore_game3 = 0;
    public Save save1;

    /// <summary>
    /// Set from Slider_fx in Update. Button_fx checks it before playing the click sound.
    /// </summary>
    bool if_fx = true; 
    bool if_music = true; 

    void Start()
    {
        Panel_start.SetActive(true);
        Panel_set.SetActive(false);
        Panel_help.SetActive(false);

        Read_save();
        Button_game1.onClick.AddListener(Game1);
        Button_game2.onClick.AddListener(Game2);
        Button_game3.onClick.AddListener(Game3);
        Button_set.onClick.AddListener(Set);
        Button_set_back.onClick.AddListener(Set_back);
        Button_help.onClick.AddListener(Help);
        Button_help_back.onClick.AddListener(Help_back);
        Button_quit.onClick.AddListener(Quit);
    }


    void Update()
    {
        // Only the exact values 0 and 1 change state. Any value between them keeps the previous
        // setting.
        if(Slider_fx.value == 0){
            if_fx = true;
        }else if(Slider_fx.value == 1){
            if_fx = false;
        }

        if(Slider_music.value == 0){
            Music_start.SetActive(true);
        }else if(Slider_music.value == 1){
            Music_start.SetActive(false);
        }
    }

    void Game1()
    {
        // The scene change takes effect later, so Button_fx still runs on this menu object
        // afterward.
        SceneManager.LoadScene("Game_1");
        Button_fx();
    }

    void Game2()
    {
        SceneManager.LoadScene("Game_2");
        Button_fx();
    }

    void Game3()
    {
        SceneManager.LoadScene("Game_3");
        Button_fx();
    }

    void Set()
    {
        Panel_start.SetActive(false);
        Panel_set.SetActive(true);
        Panel_help.SetActive(false);
        Button_fx();
    }

    void Set_back()
    {
        Panel_start.SetActive(true);
        Panel_set.SetActive(false);
        Panel_help.SetActive(false);
        // Saving happens only here. Leaving help or loading a game does not write the file.
        Save_game();
        Button_fx();
    }

    void Help()
    {
        Panel_start.SetActive(false);
        Panel_set.SetActive(false);
        Panel_help.SetActive(true);
        Button_fx();
    }

    void Help_back()
    {
        Panel_start.SetActive(true);
        Panel_set.SetActive(false);
        Panel_help.SetActive(false);
        Button_fx();
    }

    void Quit()
    {
        Application.Quit();
    }

    private void Save_game()
    {
        // The slider values are truncated to int, so 0.9 is saved as 0 ("on").
        save1 = new Save("Player1", (int)Slider_fx.value, (int)Slider_music.value, bestscore_game1, bestscore_game2, bestscore_game3);
        string json = JsonUtility.ToJson(save1);
        File.WriteAllText(Application.persistentDataPath + "\\mysave.txt", json);
    }

    private void Read_save()
    {
        // With no file, defaults are written first through the existing save1 instance, so the
        // read below always has a file to parse.
        if(!File.Exists(Application.persistentDataPath + "\\mysave.txt")){
            save1.Player_name = "player1";
            save1.if_fx = 0;
            save1.if_music = 0;
            save1.bestscore_game1 = 0;
            save1.bestscore_game2 = 0;
            save1.bestscore_game3 = 0;
            string json1 = JsonUtility.ToJson(save1);
            File.WriteAllText(Application.persistentDataPath + "\\mysave.txt", json1);             
        }
        // Replaces save1 with a new object built from the file.
        save1 = JsonUtility.FromJson<Save>(File.ReadAllText(Application.persistentDataPath + "\\mysave.txt"));
        Slider_fx.value = save1.if_fx;
        Slider_music.value = save1.if_music;
        bestscore_game1 = save1.bestscore_game1;
        bestscore_game2 = save1.bestscore_game2;
        bestscore_game3 = save1.bestscore_game3;
    }

    void Button_fx()
    {
        // When effects are on, the click object is active for 0.5 s, after which Fx_reset, called
        // by name, turns it off.
        if(if_fx){
            Music_button.SetActive(true);
            Invoke("Fx_reset", 0.5f);
        } 
    }

    void Fx_reset()
    {
        Music_button.SetActive(false);
    }
}

/// <summary>
/// JsonUtility serializes the public fields. if_fx and if_music store slider positions, where 0
/// means on and 1 means off.
/// </summary>
[System.Serializable]
public class Save
{

    public string Player_name;
    public int if_fx;
    public int if_music;
    public int bestscore_game1;
    public int bestscore_game2;
    public int bestscore_game3;

    public Save(string Player_name, int if_fx, int if_music, int bestscore_game1,int bestscore_game2,int bestscore_game3)
    {
        this.Player_name = Player_name;
        this.if_fx = if_fx;
        this.if_music = if_music;
        this.bestscore_game1 = bestscore_game1;
        this.bestscore_game2 = bestscore_game2;
        this.bestscore_game3 = bestscore_game3;
    }

}
