using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Builds a scene object as a scene load would: its named serialized references (arrays get
    /// five slots) are set before it awakes.
    /// </summary>
    internal static T FromScene<T>(params string[] references) where T : MonoBehaviour
    {
        return FromScene<T>(null, references);
    }

    internal static T FromScene<T>(Action<T> wire, params string[] references) where T : MonoBehaviour
    {
        return Build<T>(new GameObject(typeof(T).Name), wire, references);
    }

    /// <summary>
    /// The root of a GUI prefab that is not here: a UI object on its canvas with the named references.
    /// </summary>
    static T Prefab<T>(params string[] references) where T : FadeableGUI<T>
    {
        return Build<T>(new GameObject(typeof(T).Name, typeof(RectTransform)), c => c.DefaultCanvas = new GameObject("Canvas").AddComponent<Canvas>(), references);
    }

    static T Build<T>(GameObject go, Action<T> wire, string[] references) where T : MonoBehaviour
    {
        go.SetActive(false);
        var component = go.AddComponent<T>();
        foreach (string name in references)
        {
            var field = typeof(T).GetField(name);
            var type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            Func<int, object> part = i => type == typeof(GameObject) ? new GameObject(name + i) : new GameObject(name + i).AddComponent(type);
            if (field.FieldType.IsArray)
            {
                var array = Array.CreateInstance(type, 5);
                for (int i = 0; i < 5; i++) array.SetValue(part(i), i);
                field.SetValue(component, array);
            }
            else field.SetValue(component, part(0));
        }
        wire?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    [Fact]
    public void AChosenDayStartsAfterItsDayHintCountsKillsAndIsWonWhenAllItsEnemiesAreFinished()
    {
        GameHost.Boot();
        GameHost.Frames(3);
        var td = TinyData.Instance;
        while (td.CompletedLevels.Count < 4) td.CompletedLevels.Add(new CompletedLevel());
        td.SelectedLevel = 3;

        var control = FromScene<GameControl>();
        FromScene<ArrowSpawner>(s => s.Line.material = new Material((Shader)null), "Line");
        FromScene<MiniMapGUI>("Minimap", "Path2");
        FromScene<EnemiesGUI>("Icon", "CounterText").FormatString = "{0}/{1}";
        var ingame = FromScene<IngameGUI>("ArrowSprites", "ArrowSpritesSelection", "ArrowQuantities", "ArrowQuantityBackgrounds",
            "ArrowButtons", "ArrowPulseScripts", "BuyIcons", "WarningText", "IngameRewardRT");
        ingame.Pulsing = FromScene<UIAlphaPulsing>(p => p.Target = new GameObject("Target").AddComponent<UnityEngine.UI.Image>());
        ingame.TarAbility = FromScene<SpecialSlotItemGUI>("Image", "PlusSign", "Circle", "OnClickHandler");
        ingame.SpecialAbility = FromScene<SpecialSlotItemGUI>("Image", "PlusSign", "Circle", "OnClickHandler");
        Prefab<GameGUI>();
        Prefab<GamePauseGUI>();
        var hint = Prefab<DayHintGUI>("DayText", "Herp", "Herps");

        GameHost.Frames(1);
        Assert.False(ArrowSpawner.Instance.CanShoot);
        for (int i = 0; i < 600 && !ArrowSpawner.Instance.CanShoot; i++) GameHost.Frames(1);

        Assert.Equal("level_3", GameControl.CurrentLevel.Pattern.Name);
        Assert.Equal(string.Format(LanguageManager.Get("level_selector_day_format"), LanguageManager.Get("level_selector_day"), 4), hint.DayText.text);
        Assert.True(GameControl.IsPlaying);
        Assert.True(ArrowSpawner.Instance.CanShoot);
        Assert.Equal(td.Arrows[0].CurrentQuantityByCurrentBow, GameControl.GameArrows[0].CurrentQuantity);
        var spawns = GameControl.SpawnInfos;
        Assert.NotEmpty(spawns);
        Assert.Equal(spawns.Count + "/" + spawns.Count, EnemiesGUI.Instance.CounterText.text);
        foreach (var spawn in spawns)
        {
            control.OnEnemyKilled(spawn.EnemyID, Vector3.zero);
            control.EnemiesFinished++;
        }

        td = TinyData.Instance;
        Assert.False(GameControl.IsPlaying);
        Assert.Equal(5, td.CompletedLevels.Count);
        Assert.Equal(3, td.CompletedLevels[3].StarCount);
        Assert.Equal(spawns.Select(s => s.EnemyID), td.CompletedLevels[3].LevelStats.Single().EnemiesKilled);
        Assert.DoesNotContain(GameHost.Log, l => l.StartsWith("Exception"));
    }
}
