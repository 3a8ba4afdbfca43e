/*
 * Serializable message entry with four sprite references, a localized text key, a level-dependence
 * flag and an integer.
 */
using System;

[Serializable]
public class Message
{
    public bool LevelDependent;
    public RalroRoSpriteRef ManImage;
    public RalroRoSpriteRef MessageImage;
    public RalroRoSpriteRef EnemyImage;
    public RalroRoSpriteRef AdditionalImage;
    public LanguageKey Text;
    public int IntField;
}
