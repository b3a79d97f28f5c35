/*
 * Animates a segment that travels from origin toward destination and passes its carried score to
 * the HUD on arrival. Each frame, Update moves the head until it passes the destination, and moves
 * the tail only after EndTransmission clears IsTransmitting. UpdateDimensions then stretches and
 * centres the object between head and tail, and UpdateTexture scrolls a per-instance copy of the
 * material. Once the head has arrived, score drains at the transmitter's per-second rate, and any
 * remainder is added when the tail arrives, just before the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wave : MonoBehaviour {
  public Vector3 origin;
  public Vector3 destination;
  public Vector3 headPos;
  public Vector3 tailPos;

  public float waveSpeed = 16f;

  [HideInInspector]
  public Color color = Color.black;

  public float carriedScore = 0f;

  Material clonedMaterial;

  bool HasArrivedHead {
    get {
      return ((headPos - origin).magnitude > (destination - origin).magnitude);
    }
  }

  bool HasArrivedTail {
    get {
      return ((tailPos - origin).magnitude > (destination - origin).magnitude);
    }
  }

  public bool IsTransmitting { get; private set; }

  Vector3 Direction {
    get { return (destination - origin).normalized; }
  }

  public void EndTransmission() {
    IsTransmitting = false;
  }

  void Awake() {
    // Copying the renderer's material keeps tint, tiling and offset changes on this wave alone
    // rather than on every object sharing that material.
    clonedMaterial = new Material(GetComponent<Renderer>().material);
  }

  void Start() {
    headPos = origin;
    tailPos = origin;
    IsTransmitting = true;

    UpdateDimensions();
  }
	
	void Update () {
    if (!IsTransmitting) {
      tailPos += Direction * waveSpeed * Time.deltaTime;
    }

    if (!HasArrivedHead) {
      headPos += Direction * waveSpeed * Time.deltaTime;
    } else {
      if (carriedScore > 0f) {
        float counted = PlayerTransmitter.TRANSMIT_PER_SECOND * Time.deltaTime;
        // Clamps the final drain so carriedScore stops at zero instead of going negative.
        if (counted > carriedScore) {
          counted = carriedScore;
        }
        carriedScore -= counted;
        FindObjectOfType<HudData>().score += counted;
        Debug.Log("Score: " + FindObjectOfType<HudData>().score);
      }

      if (HasArrivedTail) {
        if (carriedScore > 0) {
          FindObjectOfType<HudData>().score += carriedScore;
          carriedScore = 0;
          Debug.Log(
              "Adding score remainder. Score: " + FindObjectOfType<HudData>().score);
        }
        Destroy(gameObject);
      }
    }

    UpdateDimensions();
    UpdateTexture();
	}

  void OnDrawGizmos() {
    Gizmos.color = Color.magenta;
    Gizmos.DrawLine(headPos, tailPos);
  }

  void UpdateDimensions() {
    Vector3 position = (headPos + tailPos) / 2f;
    Vector3 scale = transform.localScale;
    // Length along local x equals the head-to-tail distance; for example, a head 10 units past the
    // tail gives scale.x 10.
    scale.x = (headPos - tailPos).magnitude;

    transform.localScale = scale;
    transform.position = position;
  }

  void UpdateTexture() {
    if (color != Color.black) {
      clonedMaterial.SetColor("_TintColor", color);
    }

    Vector3 textureScale = clonedMaterial.mainTextureScale;
    textureScale.x = 0.14f * transform.localScale.x;
    clonedMaterial.mainTextureScale = textureScale;

    // Scrolls at half the wave speed, or 1.5 times it while transmitting; with waveSpeed 16 that
    // is -8 or -24.
    float speed = -waveSpeed * 0.5f;
    if (IsTransmitting) {
      speed -= waveSpeed;
    }

    Vector3 textureOffset = clonedMaterial.mainTextureOffset;
    textureOffset.x += speed / transform.localScale.x * textureScale.x * Time.deltaTime;
    clonedMaterial.mainTextureOffset = textureOffset;

    GetComponent<Renderer>().material = clonedMaterial;
  }
}
