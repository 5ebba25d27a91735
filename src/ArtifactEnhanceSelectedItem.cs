/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using view;
using config;
using LittleEmpire2.GameLogic.DataSystem.Extension;

public class ArtifactEnhanceSelectedItem : MonoBehaviour
{
}
