/*
 * Builds a list of up to three character prefab paths from the lineup, attaches the first to the
 * shared player at start, and cycles through them on request. Awake fills characterChange and
 * warms the object pool by fetching and returning each prefab once; Start needs that list and
 * builds two reusable scale-bounce tweens on the player's fourth child. SelectRole swaps the
 * pooled model under that child, re-enables its effects and plays whichever bounce matches the
 * current enlarge state.
 */
using UnityEngine;
using Holoville.HOTween;

public class SelectCharacter : MonoBehaviour {

	string[] characterChange;
	int characterNumber;
	GameObject playingRole;
	Sequence seq;
	Sequence seqInEnlarge;
	GameObject tempPlayer;
	Player playerScript;
	int characterCount;
	void Awake() {
		// At guide index 1 the lineup is overwritten with fixed entries in slots 0 to 2 before it
		// is read.
		if (ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex() == 1) {
			ServiceFactory.SharedFactory.GetLineUpService().ChangeToLineup(0, 5);
			ServiceFactory.SharedFactory.GetLineUpService().ChangeToLineup(1, 1);
			ServiceFactory.SharedFactory.GetLineUpService().ChangeToLineup(2, 3);
		}
		int[] lineup = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
		// Holds at most three paths; only slots not equal to -1 are counted, so a lineup [4, -1,
		// 7] gives two entries packed at indexes 0 and 1.
		characterChange = new string[3];
		characterCount = 0;
		for (int i = 0; i < lineup.Length; i++) {
			if (lineup[i] != -1) {
				characterChange[characterCount] = "InGameCharacters/character" + ServiceFactory.SharedFactory.GetCardService().GetCard(lineup[i]).characterId;
				GameObject character = ObjectPool.DefaultObjectPool.GetObjectFromPool(characterChange[characterCount], null, null);
				ObjectPool.DefaultObjectPool.returnObjectToPool(character);
				characterCount++;
			}
		}
	}

	// Use this for initialization
	void Start () {
		playerScript = Player.sharedPlayer();
		seq = new Sequence();
		// Kept alive after completion so SelectRole can Restart the same sequence on every switch.
		seq.autoKillOnComplete = false;
		seq.Append(HOTween.To(Player.sharedPlayer().transform.GetChild(3), 0.15f, new TweenParms().Prop("localScale", new Vector3(2f, 1.2f, 1.2f))));
		seq.Append(HOTween.To(Player.sharedPlayer().transform.GetChild(3), 0.15f, new TweenParms().Prop("localScale", new Vector3(1f, 1f, 1f))));

		seqInEnlarge = new Sequence();
		seqInEnlarge.autoKillOnComplete = false;
		seqInEnlarge.Append(HOTween.To(Player.sharedPlayer().transform.GetChild(3), 0.15f, new TweenParms().Prop("localScale", new Vector3(3f, 3f, 3f))));
		seqInEnlarge.Append(HOTween.To(Player.sharedPlayer().transform.GetChild(3), 0.15f, new TweenParms().Prop("localScale", new Vector3(2.5f, 2.5f, 2.5f))));
		characterNumber = 0;
		playingRole = ObjectPool.DefaultObjectPool.GetObjectFromPool(characterChange[0] , null, null);
		playingRole.transform.parent = playerScript.transform.GetChild(3).GetChild(0);
		playingRole.transform.localPosition = new Vector3(0,0,0);
		// The third child stays hidden for the first model; SelectRole turns it on for later
		// picks.
		playingRole.transform.GetChild(2).gameObject.SetActive(false);


		Player.sharedPlayer().GetComponent<TailPositionFix>().SetupTailPosition();
		Player.sharedPlayer().GetComponent<PetPositionFix>().SetupPetPosition();
		Player.sharedPlayer().GetComponent<ElfPositionFix>().SetupElfPosition();

	}
	
	// Update is called once per frame
	void Update () {
	}


	void SelectRole(int playingRoleIndex) {
		if (playingRole != null) {
			ObjectPool.DefaultObjectPool.returnObjectToPool(playingRole);
		}
		playingRole = ObjectPool.DefaultObjectPool.GetObjectFromPool(characterChange[playingRoleIndex], null, null);
		playingRole.transform.parent = playerScript.transform.GetChild(3).GetChild(0);
		playingRole.transform.localPosition = Vector3.zero;
		playingRole.transform.localRotation = Quaternion.identity;
		playingRole.transform.localScale = Vector3.one;
		playingRole.transform.GetChild(0).GetComponent<ShadowController>().enabled = true;
		SwitchLaneParticleTurner switchScript = playingRole.transform.GetChild(1).GetChild(0).GetComponent<SwitchLaneParticleTurner>();
		switchScript.enabled = true;
		playingRole.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<SwitchLaneAnimation>().enabled = true;
		playingRole.transform.GetChild(2).gameObject.SetActive(true);
		Player.sharedPlayer().GetComponent<TailPositionFix>().SetupTailPosition();
		characterNumber = playingRoleIndex;
		// While enlarged the bounce runs 3 then 2.5, so the model settles at the enlarged scale
		// rather than at 1.
		if (!Player.sharedPlayer().GetComponent<Enlarge>().isEnlarging()) {
			seq.Restart();
		} else {
			seqInEnlarge.Restart();
		}
		if (Player.sharedPlayer().isInvincible()) {
			switchScript.StartBlink();
		}
	}

	public void SwitchToNextMember() {
		int[] lineup = ServiceFactory.SharedFactory.GetLineUpService().GetLineUp();
		// Wraps around: with three members, index 2 goes to 0; characterCount must be above zero.
		SelectRole((characterNumber + 1) % characterCount);
	}

	/// <summary>
	/// Returns the path SwitchToNextMember would select, without switching.
	/// </summary>
	public string GetNextMemberModel() {
		return characterChange[(characterNumber + 1) % characterCount];
	}
}
