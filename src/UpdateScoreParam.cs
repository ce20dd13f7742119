/*
 * Request body for UPDATE_SCORE; callers fill every field and pass the object through
 * EventServiceAsync.updateScore unchanged.
 */
using UnityEngine;
using System;

[Serializable]
public class UpdateScoreParam : Serializable{


	public int userId;
	public int eventId;
	public int score;
	public float scoreMultiple;
	public int member1;
	public int member2;
	public int member3;
	public int member4;


	public UpdateScoreParam(){

	}
}
