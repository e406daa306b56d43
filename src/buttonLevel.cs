/*
 * Turns a level button into an open or locked tile with a star icon, and moves the menu camera to
 * that level when hit. The object's name is the level number. OnEnable derives the level and zone
 * from it and picks open or closed; the open path chooses a star sprite from DataController's
 * perfectLevels. A "snaryad" hit runs go2LB half a second later.
 */
using UnityEngine;

public class buttonLevel : MonoBehaviour
{
	private int levelNum; //номер уровня
	private int levelZone; //номер зоны
	private bool opened;
    private tk2dTextMesh Numtxt;
    private tk2dClippedSprite star;
	// Use this for initialization
	
	void OnEnable () 
	{
        // int.Parse throws unless the object's name is a plain integer such as "20".
        levelNum = int.Parse(name);
        // Levels 1–15 are zone 1, 16–30 zone 2, and 31 and above zone 3, so "20" gives zone 2.
        levelZone = levelNum>=31 ? 3 : levelNum>=16 ? 2 : 1;
        Numtxt = gameObject.GetComponentInChildren<tk2dTextMesh>();
        star = gameObject.GetComponentInChildren<tk2dClippedSprite>();

		Numtxt.text = name;
		if (DataController.data.proVer)
		{
			openLevel();
		}
		else
		{
            // Up to level 31 a level opens with its zone; above 31 it opens only when
            // Stat[levelNum-1] holds a record above 0.
            if (levelNum <= 31)
            {
                if (levelZone <= DataController.data.currentZone)
                {
                    openLevel();
                }
                else
                {
                    closeLevel();
                }
            }
            else
            {
                if (LevelsData.data.Stat[levelNum-1].record > 0)
                {
                    openLevel();
                }
                else
                {
                    closeLevel();
                }
                
            }
		}
        Mesh m = GetComponent<MeshFilter>().mesh;
        m.RecalculateBounds();
        
	}
	
	public void openLevel()
	{
		opened = true;
        Numtxt.color = Color.white;
        switch (levelZone)
        {
           
            case 1:
                SetStarsIcon(DataController.data.perfectLevels[levelNum]);
                break;
            case 2:
                // Zones 2 and 3 crop the star sprite from the left, shift it, and add 1 or 2 to
                // the count. For example, zone 2 with perfectLevels 1 gives 2, which is sprite 6.
                star.ClipRect = new Rect(0.35f,0,1,1);
                star.gameObject.transform.localPosition = new Vector3(-0.1f,-0.3f,-0.51f);
                SetStarsIcon(DataController.data.perfectLevels[levelNum] + 1);
                break;
            case 3:
                star.ClipRect = new Rect(0.67f, 0f, 1f, 1f);
                star.gameObject.transform.localPosition = new Vector3(-0.2f, -0.3f, -0.51f);
                SetStarsIcon(DataController.data.perfectLevels[levelNum] + 2);
                break;
        }
        
        star.color = Color.white;
	}

    /// <summary>
    /// Maps counts 0 to 3 onto fixed sprite ids; any other count leaves the current sprite
    /// unchanged.
    /// </summary>
    public void SetStarsIcon(int starsCount)
    {
        switch (starsCount)
        {
            case 0:
                star.SetSprite(5);
                break;
            case 1:
                star.SetSprite(4);
                break;
            case 2:
                star.SetSprite(6);
                break;
            case 3:
                star.SetSprite(1);
                break;

        }
    }
	
	public void closeLevel()
	{
		opened = false;
        Numtxt.color = Color.black;
        star.SetSprite(17);
		star.color = Color.black;
	}
	
	void OnCollisionEnter (Collision collision) 
	{
		if (collision.gameObject.tag == "snaryad")	
		{
			Invoke("go2LB",0.5f);
		}
	}

	public void loadLevel()
	{
		// The scene index equals the level number, and the stored positions are reset for the new
		// level's start.
		Application.LoadLevel(levelNum);
		DataController.data.zPos = 0f;
		DataController.data.xPos = 0f;
		DataController.data.startZPos = -300f;
	}
	
	public void go2LB()
	{
        // The X target is 15 units per level, with level 23 at 0: level 20 gives -45 and level 30
        // gives 105.
        CameraMover.newX = -15 * (23 - levelNum);
        CameraMover.newZ = 300;
        MenuController.menu.updateScreen();
	}
}
