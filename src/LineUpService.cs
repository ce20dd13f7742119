/*
 * Keeps a four-slot team of card ids in PreviewLabs.PlayerPrefs as one comma-separated string,
 * with -1 marking an empty slot. Public methods reload the stored lineup into the lineup field
 * through GetLineUp or GetTeamLineup, change the field, then write all four slots back with
 * SetTeamLineup. Slot lock state is stored separately as one bool per slot index, where true means
 * unlocked.
 */
using UnityEngine;
using System;

public class LineUpService : ILineUpService {

	/// <summary>
	/// Cached copy of the last loaded lineup. Its initial value is what gets saved when no lineup
	/// is stored and the guide index is not 0.
	/// </summary>
	private int[] lineup = new int[4] {1,-1,-1,-1};
	
	public LineUpService(){

	}

    public static string IS_CARD_SLOT_LOCK = "IS_CARD_SLOT_LOCK";
    private static string TEAM_LINE_UP = "TEAM_LINE_UP";
	
	public int[] GetLineUp(){
		int[] res = GetTeamLineup ();
		return res;
	}

	/// <summary>
	/// Stores the slots in order, so (3, -1, 5) saves "3,-1,5,-1"; GetTeamLineup parses exactly
	/// four entries back.
	/// </summary>
	public void SetTeamLineup(int one, int tow, int three, int four = -1){
		string teamLinUpStr = one + "," + tow + "," + three + "," + four;
        PreviewLabs.PlayerPrefs.SetString(TEAM_LINE_UP, teamLinUpStr, true);
	}

	/// <summary>
	/// Returns the field itself, not a copy, so a caller that edits the result changes the cached
	/// lineup. With nothing stored and a guide index of 0, it seeds {2,0,1,-1}.
	/// </summary>
	private int[] GetTeamLineup(){
        if (!PreviewLabs.PlayerPrefs.HasKey(TEAM_LINE_UP)) {
			if(ServiceFactory.SharedFactory.GetGuideService().GetGuideIndex()== 0) {
				lineup = new int[4] {2,0,1,-1};
				SetTeamLineup (2, 0, 1);
			}else {
				SetTeamLineup (lineup[0], lineup[1], lineup[2], lineup[3]);
			}
		}else{

            string s = PreviewLabs.PlayerPrefs.GetString(TEAM_LINE_UP);
			// All four stored entries are parsed back into the field.
			string[] members = s.Split (',');
			
			lineup[0] =  int.Parse (members [0]);
			lineup[1] =  int.Parse (members [1]);
			lineup[2] =  int.Parse (members [2]);
			lineup[3] =  int.Parse (members [3]);

		}

		return lineup;

	}

    /// <summary>
    /// Slot 0 is written as unlocked on the first call; any other slot with no stored flag reads as
    /// locked.
    /// </summary>
    public bool GetSlotStatusIsUnLock(int slotIdx) {
        if (!PreviewLabs.PlayerPrefs.HasKey(LineUpService.IS_CARD_SLOT_LOCK + 0)) {
            SetSlotStatusToUnLock(0);
        }
        if (!PreviewLabs.PlayerPrefs.HasKey(LineUpService.IS_CARD_SLOT_LOCK + slotIdx)) {
            return false;
        }
        return PreviewLabs.PlayerPrefs.GetBool(LineUpService.IS_CARD_SLOT_LOCK + slotIdx);
    }

    public void SetSlotStatusToUnLock(int slotIdx) {
        PreviewLabs.PlayerPrefs.SetBool(LineUpService.IS_CARD_SLOT_LOCK + slotIdx, true, true);
    }

    public void SetSlotStatusToLock(int slotIdx) {
        PreviewLabs.PlayerPrefs.SetBool(LineUpService.IS_CARD_SLOT_LOCK + slotIdx, false, true);
        Debug.LogError("lock! " + GetSlotStatusIsUnLock(slotIdx) + "  slot= " + slotIdx);
    }

	// return a array lineup when lineup slot isn't empty
	public int[] GetContinuousLineUp(){
		// GetTeamNumber reloads the field before the loop reads it and also sizes the array, so
		// {3,-1,5,-1} packs into {3,5}.
		int[] lineups = new int[GetTeamNumber ()];
		int j = 0;
		for (int i = 0; i < lineup.Length; i++) {
			if(lineup[i] != -1){
				lineups[j] = lineup[i];
				j += 1;
			}
		}
		return lineups;
	}

	/// <summary>
	/// Fills the first empty slot, so adding 7 to {3,-1,5,-1} gives {3,7,5,-1}. When all four slots
	/// are full nothing changes, but the lineup is still saved.
	/// </summary>
	public void AddToLineup(int cardId){
		this.lineup = this.GetLineUp ();
        if (this.lineup[0] == -1) {
            this.lineup[0] = cardId;
        } else if (this.lineup[1] == -1) {
            this.lineup[1] = cardId;
        } else if (this.lineup[2] == -1) {
            this.lineup[2] = cardId;
        } else if (this.lineup[3] == -1) {
            this.lineup[3] = cardId;
        }
		SetTeamLineup (this.lineup[0], this.lineup[1], this.lineup[2], this.lineup[3]);
	}
	
	/// <summary>
	/// Refuses when only one card is in the team; otherwise it clears the first slot holding
	/// cardId. A card that is not in the team leaves the lineup unchanged.
	/// </summary>
	public void RemoveFromLineup(int cardId){
		this.lineup = this.GetLineUp ();
        int count = GetTeamNumber();
        if (count == 1) {
            Debug.Log("You must have one!");
        } else{
            if (this.lineup[0] == cardId) {
                this.lineup[0] = -1;
            } else if (this.lineup[1] == cardId) {
                this.lineup[1] = -1;
            } else if (this.lineup[2] == cardId) {
                this.lineup[2] = -1;
            } else if (this.lineup[3] == cardId) {
                this.lineup[3] = -1;
            }
        }
        SetTeamLineup(this.lineup[0], this.lineup[1], this.lineup[2], this.lineup[3]);
	}

	/// <summary>
	/// Passing -1 returns true whenever any slot is empty.
	/// </summary>
	public bool isInLineup(int cardId){
		this.lineup = this.GetTeamLineup ();
		return this.lineup [0] == cardId || this.lineup [1] == cardId || this.lineup [2] == cardId || this.lineup [3] == cardId;
	}

	public int GetCardLineupIndex(int cardId){
		lineup = GetLineUp();
		for (int i = 0; i < 4; i++) {
			if(lineup[i] == cardId){
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// slotId must be 0 to 3. cardId is written without checking whether it already sits in another
	/// slot.
	/// </summary>
	public void ChangeToLineup(int slotId, int cardId){
		lineup = GetTeamLineup();
		lineup[slotId] = cardId;
		SetTeamLineup (lineup[0], lineup[1], lineup[2], lineup[3]);
	}

	public int GetTeamNumber(){
		this.lineup = this.GetLineUp ();
        int count = 0;
        for (int i = 0; i < 4; i++) {
            if (this.lineup[i] != -1) {
                count++;
            }
        }
        return count;
	}

	/// <summary>
	/// Sums the game-data multiplier of each filled slot's card: an empty team gives 0, and cards
	/// with multipliers 1.5 and 2 give 3.5.
	/// </summary>
	public float GetTeamScoreMultiplier(){

		this.lineup = this.GetLineUp ();
		float ret = 0;
		ICardService cardService = ServiceFactory.SharedFactory.GetCardService ();
		
		for(int i = 0; i < 4; i++){
			if(lineup[i] != -1){
				Card card = cardService.GetCard(lineup[i]);
				ret += ServiceFactory.SharedFactory.GetGameDataService().GetCardScoreMultiplier(card.topStar, card.level, card.characterId);
			}
		}

		return ret;
	}
}
