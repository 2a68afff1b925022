// Stand-in for the Universal Fighting Engine (UFE 1.x) asset: the character, move and input data types the scripts use.
using System;
using UnityEngine;

public class CharacterInfo : ScriptableObject
{
	public string characterName;
	public int age;
	public Texture2D profilePictureSmall;
	public Texture2D profilePictureBig;
	public float lifePoints;
	public float currentLifePoints;
	public PhysicsData physics = new PhysicsData();
	public MoveSetData[] moves = new MoveSetData[0];
}

[Serializable]
public class PhysicsData
{
	public float moveForwardSpeed;
	public float moveBackSpeed;
	public float jumpDistance;
}

[Serializable]
public class MoveSetData
{
	public MoveInfo[] attackMoves = new MoveInfo[0];
}

public class MoveInfo : ScriptableObject
{
	public string moveName;
	public bool onPressExecution;
}

[Serializable]
public class InputReferences
{
	public string inputButtonName;
	public ButtonPress engineRelatedButton;
}

public enum ButtonPress
{
	Forward, Back, Up, Down,
	Button1, Button2, Button3, Button4, Button5, Button6,
	Button7, Button8, Button9, Button10, Button11, Button12
}

[Serializable]
public class StageOptions { }

[Serializable]
public class HitBox
{
	public Transform position;
}
