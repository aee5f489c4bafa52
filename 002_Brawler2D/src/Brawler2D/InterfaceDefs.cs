/*
 * Declares the capability contracts that the engine uses to sort game objects into categories,
 * such as jumping over, shadows, damage and hazards, status effects, HUD drawing, dialogue and
 * clicking. IBrawlerGameObj combines six of them (jump-over, pixel display, shadow, physics,
 * disposal and jump anchor) into the common object contract, and adds drawing, layering,
 * visibility, opacity and position. IHazardObj extends IDamageObj, and IJumpableObj extends
 * IJumpAnchorObj, so any implementer of those must also supply the base members. Interfaces
 * declared without an access modifier are internal and are visible only inside this assembly.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using JalmeVik;
using Microsoft.Xna.Framework.Graphics;
using InputSystem2;

namespace Brawler2D
{
    /// <summary>
    /// A bunch of helpful interfaces for the game engine to put terrain into separate categories
    /// </summary>
    public interface IBrawlerGameObj : IJumpOverObj, IPixelDisplayObj, IShadowObj, IPhysicsObj, IDisposableObj, IJumpAnchorObj
    {
        /// <summary>
        /// Only a getter is declared, while colourOverlay can also be set, so through this
        /// interface callers may change the colour but not whether it is applied.
        /// </summary>
        bool applyColourOverlay { get;}
        Color colourOverlay { get; set; }
        SpriteObj shadowSprite { get; }
        float Layer { get; set; }
        bool isResourcePooled { get; set; }
        bool lockLayer { get; set; }
        SpriteEffects Flip { get; set; }
        bool Visible{ get; set; }
        bool forceAddToStage { get; set; }
        bool disableParallaxReset { get; set; }
        void Draw(Camera2D camera, float elapsedSeconds);
        bool applyTransparency { get; set; }
        float Opacity { get; set; }
        bool addPhysics { get; set; }
        string Tag { get; set; }
        /// <summary>
        /// X, Y, AnchorY, ScaleY and Position are read-only here, so code that holds only an
        /// IBrawlerGameObj cannot move the object. IJumpableObj and IDamageObj declare settable
        /// versions, and a single public get/set property on a class satisfies both.
        /// </summary>
        float X { get; }
        float Y { get; }
        float AnchorY { get; }
        float ScaleY { get; }
        Vector2 Position { get; }
    }

    public interface IJumpOverObj
    {
        bool jumpable { get; set; }
    }

    public interface IShadowObj
    {
        float shadowWidth { get; set; }
        float shadowYOffset { get; set; }
        float shadowXOffset { get; set; }
        Vector2 shadowOffset { get; set; }
        bool hasShadow { get; set; }
        void DrawShadow(Camera2D camera, float elapsedSeconds);
    }

    interface ICloudObj
    {
        ArenaZoneRect zoneRect { get; set; }
    }

    public interface IJumpableObj : IJumpAnchorObj
    {
        float CurrentSpeed { get; set; }
        float jumpDistance { get; set; }
        Vector2 Anchor { get; set; }
        float AnchorX { get; set; }
        float AnchorY { get; set; }
        Vector2 fakeAcceleration { get; set; }
        float fakeAccelerationX { get; set; }
        float fakeAccelerationY { get; set; }
		/// <summary>
		/// inAir is the one read-only state member of this interface, so implementers decide for
		/// themselves when an object counts as airborne.
		/// </summary>
		bool inAir { get; }
		bool fakeWeighted { get; set; }
		void CalculateFakeAccelerationY();
    }

    public interface IPixelDisplayObj
    {
        bool isPixelSprite { get; set; }
    }

    interface IStatusEffect
    {
        bool hasStatusEffect(StatusEffect statusEffect);
        float statusEffectDuration(StatusEffect statusEffect);
        /// <summary>
        /// The defaults declared here (-1f and true) are the ones used when the call is made
        /// through an IStatusEffect reference; a class's own defaults apply only when the call goes
        /// through the class type.
        /// </summary>
        void ApplyStatusEffect(CharacterObj source, StatusEffect statusEffect, float overrideDuration = -1f, bool playSound = true);
        void RemoveStatusEffect(StatusEffect statusEffect, bool playSound = true);
        void RemoveAllStatusEffects(bool playSounds = true);
    }

    public interface IClickableObj
    {
        bool clickEnabled { get; set; }
        void ClickHandler(IBrawlerGameObj clicker);
    }

    interface IDialogueObj
    {
        void RunDialogue(GameController game, int hostControllerIndex, string stageName);
    }

    public interface ITriggerAnimObj
    {
        void ParseTag(GameController game);
        void EnteredArena();
    }

    interface IHUDObj
    {
        Vector2 hudOffset { get; set; }
        float hudYOffset { get; set; }
        float hudXOffset { get; set; }
        void DrawUIs(Camera2D camera, float elapsedSecond);
    }

    public interface IDamageObj
    {
        int knockdownStr { get; set; }
        int stunStr { get; set; }
        bool canStun { get; set; }
        bool canHitDowned { get; set; }
        bool canHitAir { get; set; }
        bool forceKnockdown { get; set; } //will the projectile ALWAYS place you into a knockdown state? True for the ST equipment
        float damage { get; set; }
        StatusEffect givenStatusEffect { get; set; }
        float givenStatusEffectDuration { get; set; }
        int aggroRaise { get; set; }
        bool checkForSameTypes { get; set; }
        float knockdownDistanceMod { get; set; }
        float knockdownSpeedMod { get; set; }
        /// <summary>
        /// Unlike IBrawlerGameObj, this interface lets damage sources have their position and layer
        /// set from outside.
        /// </summary>
        float X { get; set; }
        float Y { get; set; }
        float Layer { get; set; }
    }

    /// <summary>
    /// A hazard carries every damage member of IDamageObj, and adds the two flags below.
    /// </summary>
    public interface IHazardObj : IDamageObj
    {
        bool collidesWithCharacterTerrainBox { get; set; }
        bool canPassThrough { get; set; }
    }

    public interface IDodgableObj
    {
        bool isDodging { get; }
        void Dodge();
    }

    public interface IPettableObj
    {
        float HeadingX { get; set; }
        float X { get; set; }

        void Pet();
        void StopPetting();
    }

    public interface IJumpAnchorObj
    {
        /// <summary>
        /// The vector and its separate X and Y components are all declared, and nothing here links
        /// them, so each implementer decides how they stay consistent.
        /// </summary>
        Vector2 jumpAnchorOffset { get; set; }
        float jumpAnchorOffsetX { get; set; }
        float jumpAnchorOffsetY { get; set; }
    }

    public interface ISwayObj
    {
        float swaySpeed { get; set; }
        float swayAmount { get; set; }
        float internalRotation { get; set; }
    }

    public interface IGoldDropEnemyObj
    {
        float[] goldDropHealthValues { get; set; }
        float goldDropSummonValue { get; set; }
    }

    public interface ISpawnerObj
    {
        /// <summary>
        /// Only a getter is exposed, but the returned List is mutable, so callers can still add or
        /// remove enemies in the implementer's list.
        /// </summary>
        List<EnemyObj> enemyIndexSpawnList { get; }
    }
}
