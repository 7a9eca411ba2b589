/*
 * Sizes and places the on-screen touch pads at Awake from screen ratios and device flags. Each pad
 * gets its rectangle by setting the GUITexture pixel inset before the pad's StartMe is called.
 * Awake also registers the manager and the control root in Config. ChangeControl swaps the car and
 * character pad groups by Config.PlayerControl, and SetControlRect reruns when left-hand mode
 * changes.
 */
using UnityEngine;

public class ManageGUI : MonoBehaviour {

	//CONFIG
	[Header("CONFIG")]
	//Pad active during gameplay
	public GameObject ALL_Control;
	public GameObject CAR_Control;
	public GameObject CHAR_Control;
    
	//Pad Rects
	public GUITexture guiSteerPad;
    public GuiSteerWheel padSteerPad;
	public GUITexture guiLeftPad;
	public GuiPadVertical padLeftPad;
	public GUITexture guiRightPad;
    public GuiPadHorizontale padRightPad;
	public GUITexture guiCharPad;
    public GuiPadXY padCharPad;
	public GUITexture guiCenterPad;
    public GuiPad padCenterPad;

	//AUTOMATIC
	[Header("AUTOMATIC")]
    public float size_Pad = 208f;
    public float pad_32 = 32f;

    private float rehausseControl;
	private PlayerMove myMove;

    //
    // FUNCTIONS
    //

	void Awake(){
		Config.MyGUI = this;
		Config.AllControl = ALL_Control;

        float ratioX = Config.WidthRatio;
        float ratioY = Config.HeightRatio;
        
        // The base size scales with the width ratio; for example, WidthRatio 1.5 gives a 297 px
        // pad and a 48 px margin.
        size_Pad = 198 * ratioX;
		pad_32 = 32 * ratioX;

        // On tablets the pad is capped by a DPI-based size; at 164 dpi ratioX is 1.6, capping the
        // pad at 232 px. If both tablet flags are set, both caps apply in turn.
        if (Config.Tablette)
        {
            ratioX = 1.6f * Config.screenDPI / 164; 
            ratioY = 1.6f * Config.screenDPI / 164; 

            size_Pad = Mathf.Min(size_Pad, 145 * ratioX);
            pad_32 = Mathf.Min(pad_32, 32 * ratioX);
        }
        if (Config.MiniTablette)
        {
            ratioX = 1.6f * Config.screenDPI / 306;
            ratioY = 1.6f * Config.screenDPI / 306;

            size_Pad = Mathf.Min(size_Pad, 192 * ratioX);
            pad_32 = Mathf.Min(pad_32, 32 * ratioX);
        }

        // Mini replaces any earlier size with 204 and 20 times the current ratioX, which the
        // tablet branches may already have changed.
        if (Config.Mini)
        {
            ratioX = ratioX*1;
            ratioY = ratioY * 1;

            size_Pad = 204 * ratioX;
            pad_32 = 20 * ratioX;

        }

        Color guiColor = new Color(0.5f, 0.5f, 0.5f, 100f / 255f);
		guiLeftPad.color = guiColor;
		guiRightPad.color = guiColor;
		guiSteerPad.color = guiColor;
		guiCharPad.color = guiColor;


        SetControlRect ();
	}

	void SetControlRect (){

		// A quarter of the margin, for example 12 px when pad_32 is 48.
		float sizeMarge = pad_32 / 4;


		//pad1
		float PosX = pad_32+sizeMarge;
		// Left-hand mode moves the vertical pad to the right edge and the right-side pads to the
		// left margin.
		if (Config.leftHand) {
			PosX = Screen.width-size_Pad-(pad_32+sizeMarge);
		}
		guiLeftPad.pixelInset = new Rect (PosX, pad_32+rehausseControl, size_Pad*1.1f, size_Pad*1.2f);
		padLeftPad.StartMe ();

		//pad3
		PosX = Screen.width-(size_Pad*1.35f)- pad_32;
		if (Config.leftHand) {
			PosX = pad_32;
		}
		// The horizontal pad sits sizeMarge higher than its neighbours and is 1.35 pads wide and
		// half a pad tall.
		guiRightPad.pixelInset = new Rect(PosX, pad_32+rehausseControl+sizeMarge, size_Pad*1.35f, size_Pad*0.5f);
		padRightPad.StartMe ();

		//Pad 4
		PosX = Screen.width-(size_Pad*1.1f)- pad_32;
		if (Config.leftHand) {
			PosX =pad_32;
		}
		guiSteerPad.pixelInset = new Rect(PosX, pad_32+rehausseControl, size_Pad*1.1f, size_Pad*1.1f);
        padSteerPad.StartMe ();

		//Pad 5

		PosX = Screen.width-size_Pad - pad_32;
		guiCharPad.pixelInset = new Rect(PosX, pad_32+rehausseControl, size_Pad, size_Pad);
        padCharPad.StartMe(size_Pad);

        //pad 6
        guiCenterPad.pixelInset = new Rect(size_Pad * 1.35f + pad_32*2, Screen.height*0.35f, Screen.width - ((size_Pad * 1.35f+ pad_32*2)*2), Screen.height*0.5f);
        padCenterPad.StartMe();

    }
	public void RefreshSecondBTTexture(bool b){
	}

    public void ChangeControl(){
		if (Config.PlayerControl == Config.PlayerControlEnum.Car)
        {
			CAR_Control.SetActive (true);
			CHAR_Control.SetActive (false);

			
        }
        else
        if (Config.PlayerControl == Config.PlayerControlEnum.Character)
        {
			CAR_Control.SetActive(false);
			CHAR_Control.SetActive (true);


        }else
		{
			// Any other control mode hides both groups.
			CAR_Control.SetActive(false);
			CHAR_Control.SetActive (false);

		}

    }

    public void UpdateLeftMode() {
        SetControlRect();
    }
}
