/*
 * Declares an empty singleton with no members of its own.
 */
using RalroRo;
using RalroRo.Attributes;

using UnityEngine;

using Random = UnityEngine.Random;

public class IncomeSimulator : RalroRoSingleton<IncomeSimulator> {

}
