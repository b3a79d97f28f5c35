/*
 * Keeps the transmission buffer, clamped to 0–100, and the score, and mirrors both into UI text.
 * The bar shows a prefix of its initial text in proportion to the buffer.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudData : MonoBehaviour {

	public float buffer;
	public Text bufferBar;
	public Text scoreValue;
    public Text gameOverScore;
	public float score { 
		get { return _score; }
		// Adding 0.5 before the cast rounds positive scores to the nearest integer, so 3.6 shows
		// 4.
		set { _score = value;  scoreValue.text = "" + (int)(_score + 0.5f); gameOverScore.text = "Your score: " + scoreValue.text; }
	}

	public bool IsBufferEmpty { get { return buffer == 0f; } }
	public bool IsBufferFull { get { return buffer == 100f; } }
	
	private int charCount;
	private string barString;

	private float pointsPerChar;
	// Use this for initialization
	void Start () {
		barString = bufferBar.text;
		charCount = bufferBar.text.Length;
		
		pointsPerChar = 100f / charCount;
		
		UpdateBuffer(0);
		score = 0;
	}

	private float _score;
	
	// Update is called once per frame
	void Update () {
	}
	
	public void UpdateBuffer(float delta)
	{
		buffer = Mathf.Min (buffer + delta, 100f);
		buffer = Mathf.Max (buffer, 0f);
		// With a 20-character bar each character is worth 5 points, so a buffer of 37 shows 7
		// characters.
		int charDisp = Mathf.Min ((int)(buffer / pointsPerChar), charCount);
		
		bufferBar.text = barString.Substring(0, charDisp);
	}

}
