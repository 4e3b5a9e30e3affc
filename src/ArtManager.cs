using UnityEngine;


public class ArtManager : MonoBehaviour
{
	GameObject player;
	Vector3 locPrevious;
	Vector3 locCurrent;
	GameObject firstArtPiece;
    GameObject [] artPieces;
	GameObject [] logos;
	float artSpacing = 100;
	Vector3 positionOfNextArtPieceToReveal = new Vector3(0, 0, 200);


	private void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		locPrevious = player.transform.localPosition;
		locCurrent = player.transform.localPosition;

		logos = GameObject.FindGameObjectsWithTag("Logos");
		foreach (GameObject logo in logos)
		{
			logo.transform.parent.gameObject.SetActive(false);
		}

        artPieces = GameObject.FindGameObjectsWithTag("Art");
		firstArtPiece = GameObject.Find("painting_1_square");
		foreach (var artPiece in artPieces)
		{
			artPiece.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.TwoSided;
			artPiece.AddComponent<BoxCollider>();
			artPiece.transform.parent.gameObject.SetActive(false);
		}
		// Shown again after the loop so the first painting stays visible even though it is also
		// tagged Art.
		firstArtPiece.transform.parent.gameObject.SetActive(true);
	}
	void Update()
	{
		locPrevious = locCurrent;
		locCurrent = player.transform.localPosition;
		// Reveals happen only when the player's x crosses zero between frames; exactly zero counts
		// as not positive.
		if (IsPositive(locPrevious.x) != IsPositive(locCurrent.x))
		{
			foreach (var artPiece in artPieces)
			{
				// Exact Vector3 equality: only a piece placed exactly at the target position is
				// revealed, so scene placement must match 200, 300, and so on.
				if (artPiece.transform.position == positionOfNextArtPieceToReveal)
				{
					// The player must be between one and two spacings in front of the piece; at
					// the start that is z between 0 and 100 for the piece at 200.
					if (locCurrent.z < artPiece.transform.position.z - artSpacing)
					{
						if (locCurrent.z > artPiece.transform.position.z - artSpacing * 2)
						{
							artPiece.transform.parent.gameObject.SetActive(true);
							positionOfNextArtPieceToReveal.z += artSpacing;
							// The piece at z 900 is the last one; revealing it also shows the
							// logos.
							if (artPiece.transform.position.z == 900)
							{
								foreach (GameObject logo in logos)
								{
									logo.transform.parent.gameObject.SetActive(true);
								}
							}
						}
					}
				}
			}
		}
	}

	bool IsPositive(float number)
	{
		return number > 0;
	}
	bool IsNegative(float number)
	{
		return number < 0;
	}
}
