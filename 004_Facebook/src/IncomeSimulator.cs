using RalroRo;
using RalroRo.Attributes;
using TinyUtilz.Extensions;

using UnityEngine;
using VideoDeviza;

using Random = UnityEngine.Random;

public class IncomeSimulator : RalroRoSingleton<IncomeSimulator> {

}
