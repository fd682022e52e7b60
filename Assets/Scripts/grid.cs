/*
 * Shows a map screen of terrain tiles and twelve player slots, and records which player the user
 * picks as an attack target. Start first scatters random terrain over 52 of the tile images, then
 * posts the stored login fields to a server and reads a starting id from the reply. Each slot
 * button toggles its own attack button and writes a target id to PlayerPrefs under "playerID",
 * computed from a page offset. Next and back move that offset by six, redraw the terrain and clear
 * every selection. The attack panel is opened and closed here, and confirming it is handed to the
 * attackScript instance; Update keeps three navigation buttons pinned to screen positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// All scene references are public fields wired in the Inspector; the class itself holds only the
/// page offset, the server-derived starting id and one selection flag per slot.
/// </summary>
public class grid : MonoBehaviour {

    /// <summary>
    /// Seventy-two map tile images; only the 52 listed in randomGrids ever receive terrain sprites
    /// from this class, and the rest keep the sprite they were given in the scene.
    /// </summary>
    public Image grid1;public Image grid2;public Image grid3;public Image grid4;public Image grid5;public Image grid6;
    public Image grid7;public Image grid8;public Image grid9;public Image grid10;public Image grid11;public Image grid12;
    public Image grid13;public Image grid14;public Image grid15;public Image grid16;public Image grid17;public Image grid18;
    public Image grid19;public Image grid20;public Image grid21;public Image grid22;public Image grid23;public Image grid24;
    public Image grid25;public Image grid26;public Image grid27;public Image grid28;public Image grid29;public Image grid30;
    public Image grid31;public Image grid32;public Image grid33;public Image grid34;public Image grid35;public Image grid36;
    public Image grid37;public Image grid38;public Image grid39;public Image grid40;public Image grid41;public Image grid42;
    public Image grid43;public Image grid44;public Image grid45;public Image grid46;public Image grid47;public Image grid48;
    public Image grid49;public Image grid50;public Image grid51;public Image grid52;public Image grid53;public Image grid54;
    public Image grid55;public Image grid56;public Image grid57;public Image grid58;public Image grid59;public Image grid60;
    public Image grid61;public Image grid62;public Image grid63;public Image grid64;public Image grid65;public Image grid66;
    public Image grid67;public Image grid68;public Image grid69;public Image grid70;public Image grid71;public Image grid72;

    /// <summary>
    /// trees, lake and mn are the terrain sprites scattered on tiles; atcSp marks the selected
    /// slot's attack button and maskSp covers every unselected one.
    /// </summary>
    public Sprite trees;public Sprite lake;public Sprite mn;public Sprite atcSp;public Sprite maskSp;
    /// <summary>
    /// Rebuilt as a fresh array on every randomGrids call, so it is empty until Start runs.
    /// </summary>
    public Image[] grids;

    /// <summary>
    /// Twelve attack buttons, one per player slot, with their images at matching numbers; the
    /// select branch of a slot handler leaves only that slot's button interactable.
    /// </summary>
    public Button atc1;public Button atc2;public Button atc3;public Button atc4;public Button atc5;public Button atc6;
    public Button atc7; public Button atc8;public Button atc9;public Button atc10;public Button atc11;public Button atc12;
    public Image atc1Img; public Image atc2Img; public Image atc3Img; public Image atc4Img; public Image atc5Img; public Image atc6Img;
    public Image atc7Img; public Image atc8Img; public Image atc9Img; public Image atc10Img; public Image atc11Img; public Image atc12Img;
    public Image atcTab;

    public InputField spearn;
    public InputField swordn;
    public InputField axen;
    public InputField archern;
    public InputField scoutn;
    public InputField lcavn;
    public InputField mountcavn;
    public InputField heavycavn;

    /// <summary>
    /// playerID is a page offset that starts at 0 and moves by 6 with next and back, and nothing
    /// keeps it from going negative; firstplayerID is the number parsed from the server reply in
    /// Start and stays 0 until then.
    /// </summary>
    int playerID;int firstplayerID;

    public Camera cam;
    public attackScript attack;
    public Button villageButton;
    public Button nextButton;
    public Button backButton;

    /// <summary>
    /// Set only after Start has parsed the server reply; slot six checks it to know that
    /// firstplayerID holds a parsed value.
    /// </summary>
    public bool firstRun;

    /// <summary>
    /// One toggle flag per slot; a slot handler flips only its own flag, while next and back clear
    /// all twelve.
    /// </summary>
    private bool exist1;private bool exist2;private bool exist3;private bool exist4;private bool exist5;private bool exist6;
    private bool exist7;private bool exist8;private bool exist9;private bool exist10;private bool exist11;private bool exist12;

    /// <summary>
    /// The scene is loaded by name, so "3.Game" must be in the build's scene list or the load
    /// fails.
    /// </summary>
    public void villageButtonClick()
    {
        SceneManager.LoadScene("3.Game");
    }
    /// <summary>
    /// Moves to the next page of six slots: redraws the terrain, shifts the offset and drops any
    /// selection, so no attack button stays live for a target from the old page. Example: offset 0
    /// becomes 6, after which slot 1 writes 1 and slot 12 writes 12.
    /// </summary>
    public void nextButtonClick()
    {
        randomGrids();
        playerID = playerID + 6;

        // Every button is disabled and masked and every flag cleared, so the first click on any
        // slot after paging always takes the select branch.
        atc2.interactable = false;atc1.interactable = false;atc4.interactable = false;atc5.interactable = false;atc6.interactable = false;atc7.interactable = false;
        atc8.interactable = false; atc9.interactable = false; atc10.interactable = false; atc11.interactable = false;atc3.interactable = false; atc12.interactable = false;

        atc2Img.sprite = maskSp;atc1Img.sprite = maskSp;atc4Img.sprite = maskSp;atc5Img.sprite = maskSp;atc6Img.sprite = maskSp;atc7Img.sprite = maskSp;
        atc8Img.sprite = maskSp; atc9Img.sprite = maskSp; atc10Img.sprite = maskSp; atc11Img.sprite = maskSp; atc3Img.sprite = maskSp; atc12Img.sprite = maskSp;

        exist1 = false;exist2 = false;exist3 = false;exist4 = false;exist5 = false;exist6 = false;exist7 = false;exist8 = false;
        exist9 = false;exist10 = false;exist11 = false;exist12 = false;

    }
    /// <summary>
    /// Mirrors nextButtonClick with the offset moved back by 6. From 0 it goes to -6, where slots 1
    /// to 5 write nothing, slot 6 writes -6 and slots 7 to 12 write -5 to 0.
    /// </summary>
    public void backButtonClick()
    {
        randomGrids();
        playerID = playerID - 6;

        atc2.interactable = false; atc1.interactable = false; atc4.interactable = false; atc5.interactable = false; atc6.interactable = false; atc7.interactable = false;
        atc8.interactable = false; atc9.interactable = false; atc10.interactable = false; atc11.interactable = false; atc3.interactable = false; atc12.interactable = false;

        atc2Img.sprite = maskSp; atc1Img.sprite = maskSp; atc4Img.sprite = maskSp; atc5Img.sprite = maskSp; atc6Img.sprite = maskSp; atc7Img.sprite = maskSp;
        atc8Img.sprite = maskSp; atc9Img.sprite = maskSp; atc10Img.sprite = maskSp; atc11Img.sprite = maskSp; atc3Img.sprite = maskSp; atc12Img.sprite = maskSp;

        exist1 = false;exist2 = false;exist3 = false;exist4 = false;exist5 = false;exist6 = false;exist7 = false;exist8 = false;
        exist9 = false;exist10 = false;exist11 = false;exist12 = false;

    }
    /// <summary>
    /// Paints terrain over 52 fixed tiles by random picks, on top of whatever sprites are already
    /// there; nothing is reset first, so a tile that is not hit keeps its previous sprite,
    /// including terrain from an earlier call.
    /// </summary>
    public void randomGrids()
    {
        // The index order only decides which tile each random number lands on; all 52 entries are
        // filled, so every pick below hits an assigned tile.
        grids = new Image[52];
        grids[0] = grid10;       grids[6] = grid22;      grids[12] = grid31;        grids[18] = grid44;     grids[24] = grid55;     grids[30] = grid2;      grids[36] = grid9;      grids[42] = grid63;   grids[48] = grid69;
        grids[1] = grid12;       grids[7] = grid23;      grids[13] = grid33;        grids[19] = grid43;     grids[25] = grid57;     grids[31] = grid3;      grids[37] = grid18;     grids[43] = grid64;   grids[49] = grid70;
        grids[2] = grid14;       grids[8] = grid24;      grids[14] = grid34;        grids[20] = grid46;     grids[26] = grid59;     grids[32] = grid4;      grids[38] = grid27;     grids[44] = grid65;   grids[50] = grid71;
        grids[3] = grid17;       grids[9] = grid26;      grids[15] = grid38;        grids[21] = grid49;     grids[27] = grid62;     grids[33] = grid6;      grids[39] = grid36;     grids[45] = grid66;   grids[51] = grid72;
        grids[4] = grid19;       grids[10] = grid28;     grids[16] = grid39;        grids[22] = grid51;     grids[28] = grid1;
        grids[5] = grid21;       grids[11] = grid29;     grids[17] = grid40;        grids[23] = grid52;     grids[29] = grid5;      grids[34] = grid7;      grids[40] = grid45;     grids[46] = grid67;
        grids[35] = grid8;       grids[41] = grid54;     grids[47] = grid68;
        // Each of the 30 rounds draws up to three tiles. Trees are always painted, a lake only if
        // its index differs from the trees pick, and a mountain only if it differs from both, so
        // one round never paints two sprites on the same tile. Later rounds may overwrite earlier
        // ones, so at most 90 paints land and the final counts vary.
        for (int x = 0; x < 30; x++)
        {
            // Random.Range with int arguments excludes the upper bound, giving 0 to 51, exactly
            // the array's indexes.
            int rnd1 = Random.Range(0, 52);
            grids[rnd1].sprite = trees;

            int rnd2 = Random.Range(0, 52);
            if (rnd2 != rnd1)
            {
                grids[rnd2].sprite = lake;
            }

            int rnd3 = Random.Range(0, 52);
            if (rnd3 != rnd2 && rnd3 != rnd1)
            {
                grids[rnd3].sprite = mn;
            }
        }
    }

    /// <summary>
    /// Runs as a coroutine. It draws the map first so the tiles show while the request is pending,
    /// then posts the username and password kept in PlayerPrefs and waits for the reply.
    /// </summary>
    IEnumerator Start()
    {
        randomGrids();
        string playerUsername = PlayerPrefs.GetString("username");
        string password = PlayerPrefs.GetString("password");

        WWWForm sentForm = new WWWForm();
        sentForm.AddField("playerUsername", playerUsername);
        sentForm.AddField("password", password);

        WWW getUrl = new WWW("https://game-server.example/cot/buildingsGet.php", sentForm);
        // Suspends Start until the download completes; the lines after it run on a later frame.
        yield return getUrl;

        string sentFormResponse = getUrl.text;
        // The reply is read as comma-separated fields; fewer than 21 fields ends Start early,
        // leaving firstRun false and firstplayerID at 0.
        string[] values = sentFormResponse.Split(',');
        if (values.Length < 21) yield break;

        // The field at index 20 is taken as the starting id; int.Parse throws on non-numeric text,
        // which stops the coroutine before firstRun is set.
        firstplayerID = (int.Parse(values[20]));
        firstRun = true;

    }
    /// <summary>
    /// Shows the attack panel; atcTabButtonClose hides it again.
    /// </summary>
    public void attackbutton()
    {
        atcTab.gameObject.SetActive(true);
    }

    /// <summary>
    /// Slot 1 toggles. A click while selected disables and masks its button and clears the flag;
    /// otherwise it selects itself, enabling its button with atcSp and masking the other eleven.
    /// Only exist1 changes, so a slot that was selected earlier and then overridden by another
    /// still counts as selected, and its next click takes the clearing branch.
    /// </summary>
    public void player1Button()
    {if(exist1) {atc1.interactable = false;atc1Img.sprite = maskSp;exist1 = false;}
    else if (!exist1)
    {
        exist1 = true;
        atc1.interactable = true;atc1Img.sprite = atcSp;atc2.interactable = false; atc3.interactable = false; atc4.interactable = false;atc5.interactable = false;atc6.interactable = false;
        atc7.interactable = false; atc8.interactable = false; atc9.interactable = false; atc10.interactable = false;atc11.interactable = false;atc12.interactable = false;

            atc2Img.sprite = maskSp;atc3Img.sprite = maskSp;atc4Img.sprite = maskSp;atc5Img.sprite = maskSp;atc6Img.sprite = maskSp;atc7Img.sprite = maskSp;
            atc8Img.sprite = maskSp;atc9Img.sprite = maskSp;atc10Img.sprite = maskSp;atc11Img.sprite = maskSp;atc12Img.sprite = maskSp;
        // The target is written only once the offset is past the first page: offset 6 writes 1,
        // offset 12 writes 7, and at offset 0 the stored value is left as it was. Clearing a
        // selection never changes the stored value.
        if (playerID > 5)
            {
            int targetID = playerID - 5;
            PlayerPrefs.SetInt("playerID", targetID);
        }
    }
    }

    /// <summary>
    /// Same toggle as slot 1; the target is the offset minus 4, written only when the offset
    /// exceeds 5, so offset 6 writes 2 and offset 12 writes 8.
    /// </summary>
    public void player2Button()
    {
        if (exist2) { atc2.interactable = false;atc2Img.sprite = maskSp;exist2 = false; }
        else if (!exist2)
        {
            exist2 = true;
            atc2.interactable = true;atc2Img.sprite = atcSp;atc1.interactable = false;atc3.interactable = false; atc4.interactable = false;atc5.interactable = false;atc6.interactable = false;
            atc7.interactable = false;atc8.interactable = false; atc9.interactable = false; atc10.interactable = false;atc11.interactable = false;atc12.interactable = false;

            atc1Img.sprite = maskSp; atc3Img.sprite = maskSp;atc4Img.sprite = maskSp;atc5Img.sprite = maskSp;atc6Img.sprite = maskSp;atc7Img.sprite = maskSp;
            atc8Img.sprite = maskSp; atc9Img.sprite = maskSp; atc10Img.sprite = maskSp; atc11Img.sprite = maskSp; atc12Img.sprite = maskSp;
            if (playerID > 5)
            {
                int targetID = playerID - 4;
        PlayerPrefs.SetInt("playerID", targetID);
            }
        }
    }

    /// <summary>
    /// Same toggle; the target is the offset minus 3 when the offset exceeds 5, so offset 6 writes
    /// 3.
    /// </summary>
    public void player3Button()
    {
        if (exist3) { atc3.interactable = false;atc3Img.sprite = maskSp;exist3 = false; }
        else if (!exist3)
        {exist3 = true;
            atc3.interactable = true;atc3Img.sprite = atcSp;atc2.interactable = false;atc1.interactable = false; atc4.interactable = false;atc5.interactable = false;atc6.interactable = false;
            atc7.interactable = false;atc8.interactable = false; atc9.interactable = false; atc10.interactable = false;atc11.interactable = false;atc12.interactable = false;

            atc2Img.sprite = maskSp;atc1Img.sprite = maskSp;atc4Img.sprite = maskSp;atc5Img.sprite = maskSp;atc6Img.sprite = maskSp;atc7Img.sprite = maskSp;
        atc8Img.sprite = maskSp;atc9Img.sprite = maskSp;atc10Img.sprite = maskSp;atc11Img.sprite = maskSp;atc12Img.sprite = maskSp;
            if (playerID > 5)
            {
                int targetID = playerID - 3;
                PlayerPrefs.SetInt("playerID", targetID);
            }
        }
    }

    /// <summary>
    /// Same toggle; the target is the offset minus 2 when the offset exceeds 5, so offset 6 writes
    /// 4.
    /// </summary>
    public void player4Button()
    {
        if (exist4) { atc4.interactable = false;atc4Img.sprite = maskSp;exist4 = false; }
        else if (!exist4)
        {exist4 = true;
            atc4.interactable = true;atc4Img.sprite = atcSp;atc2.interactable = false;atc1.interactable = false; atc3.interactable = false;atc5.interactable = false;atc6.interactable = false;
            atc7.interactable = false;atc8.interactable = false; atc9.interactable = false; atc10.interactable = false;atc11.interactable = false;atc12.interactable = false;

            atc2Img.sprite = maskSp;atc1Img.sprite = maskSp;atc3Img.sprite = maskSp;atc5Img.sprite = maskSp;atc6Img.sprite = maskSp;atc7Img.sprite = maskSp;
        atc8Img.sprite = maskSp;atc9Img.sprite = maskSp;atc10Img.sprite = maskSp;atc11Img.sprite = maskSp;atc12Img.sprite = maskSp;
            if (playerID > 5)
            {
                int targetID = playerID - 2;
                PlayerPrefs.SetInt("playerID", targetID);
            }
        }
    }

    /// <summary>
    /// Same toggle; the target is the offset minus 1 when the offset exceeds 5, so offset 6 writes
    /// 5.
    /// </summary>
    public void player5Button()
    {
        if (exist5) { atc5.interactable = false;atc5Img.sprite = maskSp;exist5 = false; }
        else if (!exist5)
        {exist5 = true;
            atc5.interactable = true;atc5Img.sprite = atcSp;atc2.interactable = false;atc1.interactable = false; atc4.interactable = false;atc3.interactable = false;atc6.interactable = false;
            atc7.interactable = false;atc8.interactable = false; atc9.interactable = false; atc10.interactable = false;atc11.interactable = false;atc12.interactable = false;

            atc2Img.sprite = maskSp;atc1Img.sprite = maskSp;atc4Img.sprite = maskSp;atc3Img.sprite = maskSp;atc6Img.sprite = maskSp;atc7Img.sprite = maskSp;
        atc8Img.sprite = maskSp;atc9Img.sprite = maskSp;atc10Img.sprite = maskSp;atc11Img.sprite = maskSp;atc12Img.sprite = maskSp;
            if (playerID > 5)
            {
                int targetID = playerID - 1;
                PlayerPrefs.SetInt("playerID", targetID);
            }
        }
    }

    /// <summary>
    /// Slot 6 is the page's anchor: it writes the offset itself, with one exception for the first
    /// page.
    /// </summary>
    public void player6Button()
    {
        if (exist6) { atc6.interactable = false;atc6Img.sprite = maskSp;exist6 = false; }
        else if (!exist6)
        {exist6 = true;
            atc6.interactable = true;atc6Img.sprite = atcSp;atc2.interactable = false;atc1.interactable = false; atc4.interactable = false;atc5.interactable = false;atc3.interactable = false;
            atc7.interactable = false;atc8.interactable = false; atc9.interactable = false; atc10.interactable = false;atc11.interactable = false;atc12.interactable = false;

            atc2Img.sprite = maskSp;atc1Img.sprite = maskSp;atc4Img.sprite = maskSp;atc5Img.sprite = maskSp;atc3Img.sprite = maskSp;atc7Img.sprite = maskSp;
        atc8Img.sprite = maskSp;atc9Img.sprite = maskSp;atc10Img.sprite = maskSp;atc11Img.sprite = maskSp;atc12Img.sprite = maskSp;
            // On the first page after the server reply, the parsed firstplayerID replaces the
            // offset of 0. Before the reply arrives, or on any other page, the raw offset is
            // written, so offset 0 without a reply writes 0 and offset -6 writes -6.
            if (firstRun && playerID == 0)
            {
                int targetID = firstplayerID;
                PlayerPrefs.SetInt("playerID", targetID);
            }else
            {
                int targetID = playerID;
                PlayerPrefs.SetInt("playerID", targetID);
            }
        }
    }

    /// <summary>
    /// Slots 7 to 12 always write, with no lower check: here the offset plus 1, so offset 0 writes
    /// 1 and offset 6 writes 7.
    /// </summary>
    public void player7Button()
    {
        if (exist7) { atc7.interactable = false;atc7Img.sprite = maskSp;exist7 = false; }
        else if (!exist7)
        {exist7 = true;
            atc7.interactable = true;atc7Img.sprite = atcSp; atc2.interactable = false;atc1.interactable = false; atc4.interactable = false;atc5.interactable = false;atc6.interactable = false;
            atc3.interactable = false;atc8.interactable = false; atc9.interactable = false; atc10.interactable = false;atc11.interactable = false;atc12.interactable = false;

            atc2Img.sprite = maskSp;atc1Img.sprite = maskSp;atc4Img.sprite = maskSp;atc5Img.sprite = maskSp;atc6Img.sprite = maskSp;atc3Img.sprite = maskSp;
        atc8Img.sprite = maskSp;atc9Img.sprite = maskSp;atc10Img.sprite = maskSp;atc11Img.sprite = maskSp;atc12Img.sprite = maskSp;

            int targetID = playerID + 1;
            PlayerPrefs.SetInt("playerID", targetID);
        }
    }

    /// <summary>
    /// Same toggle; writes the offset plus 2, so offset 0 writes 2 and offset 6 writes 8.
    /// </summary>
    public void player8Button()
    {
        if (exist8) { atc8.interactable = false;atc8Img.sprite = maskSp;exist8 = false;  }
        else if (!exist8)
        {exist8 = true;
            atc8.interactable = true;atc8Img.sprite = atcSp;atc2.interactable = false;atc1.interactable = false; atc4.interactable = false;atc5.interactable = false;atc6.interactable = false;
            atc7.interactable = false;atc3.interactable = false; atc9.interactable = false; atc10.interactable = false;atc11.interactable = false;atc12.interactable = false;

            atc2Img.sprite = maskSp; atc1Img.sprite = maskSp; atc4Img.sprite = maskSp; atc5Img.sprite = maskSp; atc6Img.sprite = maskSp; atc7Img.sprite = maskSp;
        atc3Img.sprite = maskSp; atc9Img.sprite = maskSp; atc10Img.sprite = maskSp; atc11Img.sprite = maskSp; atc12Img.sprite = maskSp;


            int targetID = playerID + 2;
            PlayerPrefs.SetInt("playerID", targetID);
        }
    }

    /// <summary>
    /// Same toggle; writes the offset plus 3, so offset 0 writes 3.
    /// </summary>
    public void player9Button()
    {
        if (exist9) { atc9.interactable = false;atc9Img.sprite = maskSp;exist9 = false; }
        else if (!exist9)
        {exist9 = true;
            atc9.interactable = true;atc9Img.sprite = atcSp;atc2.interactable = false;atc1.interactable = false; atc4.interactable = false;atc5.interactable = false;atc6.interactable = false;
            atc7.interactable = false; atc8.interactable = false;atc3.interactable = false;atc10.interactable = false;atc11.interactable = false;atc12.interactable = false;

            atc2Img.sprite = maskSp;atc1Img.sprite = maskSp;atc4Img.sprite = maskSp;atc5Img.sprite = maskSp;atc6Img.sprite = maskSp;atc7Img.sprite = maskSp;
        atc8Img.sprite = maskSp;atc3Img.sprite = maskSp;atc10Img.sprite = maskSp;atc11Img.sprite = maskSp;atc12Img.sprite = maskSp;


        int targetID = playerID + 3;
            PlayerPrefs.SetInt("playerID", targetID);
        }
    }

    /// <summary>
    /// Same toggle; writes the offset plus 4, so offset 0 writes 4.
    /// </summary>
    public void player10Button()
    {
        if (exist10) { atc10.interactable = false;atc10Img.sprite = maskSp;exist10 = false; }
        else if (!exist10)
        {exist10 = true;
            atc10.interactable = true;atc10Img.sprite = atcSp;atc2.interactable = false;atc1.interactable = false; atc4.interactable = false;atc5.interactable = false;atc6.interactable = false;
            atc7.interactable = false; atc8.interactable = false; atc9.interactable = false; atc3.interactable = false; atc11.interactable = false;atc12.interactable = false;

            atc2Img.sprite = maskSp;atc1Img.sprite = maskSp;atc4Img.sprite = maskSp;atc5Img.sprite = maskSp;atc6Img.sprite = maskSp;atc7Img.sprite = maskSp;
        atc8Img.sprite = maskSp;atc9Img.sprite = maskSp;atc3Img.sprite = maskSp;atc11Img.sprite = maskSp;atc12Img.sprite = maskSp;
            int targetID = playerID + 4;
            PlayerPrefs.SetInt("playerID", targetID);
        }
    }

    /// <summary>
    /// Same toggle; writes the offset plus 5, so offset 0 writes 5.
    /// </summary>
    public void player11Button()
    {
        if (exist11) { atc11.interactable = false;atc11Img.sprite = maskSp;exist11 = false; }
        else if (!exist11)
        {exist11 = true;
            atc11.interactable = true;atc11Img.sprite = atcSp;atc2.interactable = false;atc1.interactable = false; atc4.interactable = false;atc5.interactable = false;atc6.interactable = false;
            atc7.interactable = false; atc8.interactable = false; atc9.interactable = false; atc10.interactable = false;atc3.interactable = false;atc12.interactable = false;

            atc2Img.sprite = maskSp;atc1Img.sprite = maskSp;atc4Img.sprite = maskSp;atc5Img.sprite = maskSp;atc6Img.sprite = maskSp;atc7Img.sprite = maskSp;
        atc8Img.sprite = maskSp;atc9Img.sprite = maskSp;atc10Img.sprite = maskSp;atc3Img.sprite = maskSp;atc12Img.sprite = maskSp;
            int targetID = playerID + 5;
            PlayerPrefs.SetInt("playerID", targetID);
        }
    }

    /// <summary>
    /// Same toggle; writes the offset plus 6, the same value slot 6 writes after nextButtonClick
    /// moves to the following page.
    /// </summary>
    public void player12Button()
    {
        if (exist12) { atc12.interactable = false;atc12Img.sprite = maskSp;exist12 = false; }
        else if (!exist12)
        {exist12 = true;
            atc12.interactable = true;atc12Img.sprite = atcSp;atc2.interactable = false;atc1.interactable = false; atc4.interactable = false;atc5.interactable = false;atc6.interactable = false;
            atc7.interactable = false; atc8.interactable = false; atc9.interactable = false; atc10.interactable = false;atc11.interactable = false;atc3.interactable = false;

            atc2Img.sprite = maskSp;atc1Img.sprite = maskSp;atc4Img.sprite = maskSp;atc5Img.sprite = maskSp;atc6Img.sprite = maskSp;atc7Img.sprite = maskSp;
        atc8Img.sprite = maskSp;atc9Img.sprite = maskSp;atc10Img.sprite = maskSp;atc11Img.sprite = maskSp;atc3Img.sprite = maskSp;
            int targetID = playerID + 6;
            PlayerPrefs.SetInt("playerID", targetID);
        }
    }


    /// <summary>
    /// Hides the attack panel without touching the selection or the stored target.
    /// </summary>
    public void atcTabButtonClose()
    {
        atcTab.gameObject.SetActive(false);
    }
    /// <summary>
    /// Confirms the attack by calling the attackScript instance; this class passes it no arguments,
    /// and the slot handlers leave the chosen target in PlayerPrefs under "playerID".
    /// </summary>
    public void atcTabButtonTrue()
    {
        attack.calculateAttackPower();
    }
    /// <summary>
    /// Runs every frame so the three buttons follow the camera as it moves or the screen resizes.
    /// Viewport x and y run from 0 at the bottom-left to 1 at the top-right, and z of 1.25 is the
    /// distance in world units in front of the camera.
    /// </summary>
    void Update()
    {
        Vector3 pos = new Vector3(0.08f, 0.1f, 1.25f);
        villageButton.transform.position = cam.ViewportToWorldPoint(pos);
        // Next sits at the right edge, vertically centred; back mirrors it at the left edge, and
        // village sits near the bottom-left corner.
        Vector3 pos2 = new Vector3(0.95f, 0.5f, 1.25f);
        nextButton.transform.position = cam.ViewportToWorldPoint(pos2);
        Vector3 pos3 = new Vector3(0.08f, 0.50f, 1.25f);
        backButton.transform.position = cam.ViewportToWorldPoint(pos3);

    }
}
