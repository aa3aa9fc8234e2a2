using UnityEngine;

/// <summary>
/// Classe de base des éléments du gameplay (pin, player, etc.).
/// </summary>
public abstract class GameplayElements : MonoBehaviour
{

}
