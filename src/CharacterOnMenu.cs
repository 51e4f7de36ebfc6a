/*
 * Dresses a menu-screen character model from the globally selected hoshikui and costume. Start
 * caches both IDs, and Update polls GlobalObject each frame, rebuilding only when either one
 * changes. UpdateCharacter loads a sprite set from Resources and puts each sprite on the child
 * SpriteRenderer or Anima2D SpriteMeshInstance whose object name matches it. It then hides every
 * costume slot and shows again only the slots that the chosen costume's sprite set names.
 */
using UnityEngine;
using Anima2D;

public class CharacterOnMenu : MonoBehaviour {

	string[] costumePartsName;
	Animator anim;

	/// <summary>
	/// These are the cached selection. Update compares them against GlobalObject so that the
	/// rebuild runs only on a change.
	/// </summary>
	int hoshikuiID;
	int costumeID;

	// Use this for initialization
	void Start () {
		hoshikuiID = GlobalObject.GetHoshikui ();
		costumeID = GlobalObject.GetCostume ();

		UpdateCharacter ();
	}
	
	// Update is called once per frame
	void Update () {
		if (hoshikuiID != GlobalObject.GetHoshikui () || costumeID != GlobalObject.GetCostume ()) {
			hoshikuiID = GlobalObject.GetHoshikui ();
			costumeID = GlobalObject.GetCostume ();

			UpdateCharacter ();
		}
	}

	void UpdateCharacter(){

		// The folder comes from the ID table, padded to three digits. A table value of 7 gives
		// Sprites/Character/Character007.
		string resName = string.Format ("Sprites/Character/Character{0:D3}", GlobalObject.instance.HoshikuiResID[hoshikuiID]);
		Sprite[] characterFaces = Resources.LoadAll<Sprite> (resName);

		SpriteRenderer[] childSpr = GetComponentsInChildren<SpriteRenderer> ();

		// A child whose name matches no loaded sprite keeps its current sprite.
		foreach (SpriteRenderer spr in childSpr) {

			Sprite face = System.Array.Find (characterFaces, delegate(Sprite sprite) {
				return sprite.name.Equals (spr.name);
			});

			if (face != null) {
				spr.sprite = face;
			}
		}

		SpriteMeshInstance[] childSprM = GetComponentsInChildren<SpriteMeshInstance> ();

		foreach (SpriteMeshInstance sprM in childSprM) {

			Sprite face = System.Array.Find (characterFaces, delegate(Sprite sprite) {
				return sprite.name.Equals (sprM.name);
			});

			if (face != null)
			{
				// Mesh children take the sprite through their SpriteMesh asset rather than through
				// a renderer.
				sprM.spriteMesh.sprite = face;
			}
		}

		if (GlobalObject.gSelectedHoshikui == 2) { // jimu
			transform.FindChild ("Model").transform.localScale = new Vector3 (0.275f, 0.275f, 1);
		} else {
			transform.FindChild ("Model").transform.localScale = new Vector3 (0.342187f, 0.342187f, 1) ;
		}

		// Every listed slot is made fully transparent first, so parts of a previous costume do not
		// stay visible. A name that matches no child is skipped.
		costumePartsName = new string[15];

		costumePartsName [0] = "cloth_Costume";
		costumePartsName [1] = "clothL_Costume";
		costumePartsName [2] = "clothR_Costume";
		costumePartsName [3] = "neck_Costume";
		costumePartsName [4] = "hold_Costume_L";
		costumePartsName [5] = "hold_Costume_R";
		costumePartsName [6] = "shoesL_Costume";
		costumePartsName [7] = "shoesR_Costume";
		costumePartsName [8] = "mant_Costume";
		costumePartsName [9] = "waist_Costume";
		costumePartsName [10] = "hut_Costume";
		costumePartsName [11] = "fullFace_Costume";
		costumePartsName [12] = "ribbon_Costume";
		costumePartsName [13] = "holdL_Costume";
		costumePartsName [14] = "holdR_Costume";

		foreach (string csn in costumePartsName) {

			SpriteRenderer childSprName = System.Array.Find (childSpr, delegate(SpriteRenderer SpriteRenderer) {
				return SpriteRenderer.name.Equals (csn);
			});

			if (childSprName != null)
			{
				childSprName.color = new Color (0, 0, 0, 0);
			}
				
			SpriteMeshInstance childSprMName = System.Array.Find (childSprM, delegate(SpriteMeshInstance SpriteMeshInstance) {
				return SpriteMeshInstance.name.Equals (csn);
			});

			if (childSprMName != null)
			{
				childSprMName.color = new Color (0, 0, 0, 0);
			}
				
		}

		// if costume ID is -1 : wearing nothing
		if (costumeID >= 0) {
			resName = string.Format ("Sprites/Costume/Costume{0:D3}", GlobalObject.instance.CostumeResID[costumeID]);
			Sprite[] costumeFaces = Resources.LoadAll<Sprite> (resName);

			// 巨ノリサ
			bool isBigNogisa = false;
			// These three resource IDs set a flag that only changes the sorting order of the
			// hut_Costume mesh below.
			if (GlobalObject.instance.CostumeResID [costumeID] == 103 || GlobalObject.instance.CostumeResID [costumeID] == 104 || GlobalObject.instance.CostumeResID [costumeID] == 107) {
				isBigNogisa = true;
			}

			foreach (Sprite cst in costumeFaces) {

				SpriteRenderer childSprName = System.Array.Find (childSpr, delegate(SpriteRenderer SpriteRenderer) {
					return SpriteRenderer.name.Equals (cst.name);
				});

				if (childSprName != null)
				{
					childSprName.sprite = cst;
					childSprName.color = new Color (1, 1, 1, 1);
				}

				SpriteMeshInstance childSprMName = System.Array.Find (childSprM, delegate(SpriteMeshInstance SpriteMeshInstance) {
					return SpriteMeshInstance.name.Equals (cst.name);
				});

				if (childSprMName != null) {
					childSprMName.spriteMesh.sprite = cst;
					childSprMName.color = new Color (1, 1, 1, 1);

					// Only the hut mesh part gets its sorting order set here. Renderer children
					// and other parts keep theirs.
					if (cst.name == "hut_Costume") {
						if (isBigNogisa) {
							childSprMName.sortingOrder = 6;
						} else {
							childSprMName.sortingOrder = 2;
						}
					}
				}
			}
		}

		// This is taken from the Model child, the same object that was rescaled above.
		anim = transform.FindChild ("Model").GetComponent<Animator>();
	}
}
