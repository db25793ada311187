/*
 * Holds inspector data for one piece: its name, model, type and token. It also lists other piece
 * parameter sets grouped by KPiece.Index and prefab keys for several game and scene spawn lists.
 * OnEnable does nothing.
 */
using UnityEngine;

public class KPieceParams : MonoBehaviour {
	
	public string pieceName;
    public GameObject pieceModel;
	public KPiece.Type pieceType = KPiece.Type.None;
    public KPiece.Token pieceToken;

    [System.Serializable]
    public class NextParams
    {
        public KPiece.Index pieceIndex = KPiece.Index.None;
        public KPieceParams[] pieceParamsArray;
    }

    [System.Serializable]
    public class SpawnParams
    {
        public string prefabKey;
    }
    
    public NextParams[] nextParamsArray;
    public SpawnParams[] gameSpawnParamsArray;
    public SpawnParams[] gameSpawnParams1Array;
    public SpawnParams[] gameSpawnParams2Array;
    public SpawnParams[] sceneSpawnParamsArray;
    
    void OnEnable()
    {
       
    }
}
