/*
 * Replaces every active player's loadout with a fixed basic set while this arena is open, and puts
 * the original loadout back on exit. OnEnter saves each class's four button slots (A, B, X, Y)
 * into m_storedEquipment before ChangeEquipment overwrites them. OnExit equips the saved values
 * again, so it relies on OnEnter having run first. For the single-player host, rows 0 and 1 hold
 * the current and other class; every other player uses the row of its playerIndex.
 */
using System;
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    class ChallengeArenaScreen : ArenaScreen
    {
        /// <summary>
        /// Rows are players, or class 0 and 1 for the single-player host, and columns are slots A,
        /// B, X and Y in that order. A playerIndex outside 0 to 3 would index past the array.
        /// </summary>
        EquipmentType[,] m_storedEquipment;
        ClassType m_startingClass;

        public ChallengeArenaScreen(GameController game)
            : base(game)
        {
            m_storedEquipment = new EquipmentType[4, 4];
        }

        public override void OnEnter()
        {
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;

                // The single-player host owns two classes and both get basic gear. m_startingClass
                // records which class was current, so OnExit can match row 0 to the right class.
                if (Game.PlayerManager.isSinglePlayer && player.isHost)
                {
                    m_startingClass = playerClass.classType;

                    m_storedEquipment[0, 0] = playerClass.GetEquippedEquipment(EquipmentSlotType.ButtonA);
                    m_storedEquipment[0, 1] = playerClass.GetEquippedEquipment(EquipmentSlotType.ButtonB);
                    m_storedEquipment[0, 2] = playerClass.GetEquippedEquipment(EquipmentSlotType.ButtonX);
                    m_storedEquipment[0, 3] = playerClass.GetEquippedEquipment(EquipmentSlotType.ButtonY);

                    PlayerClassObj otherClass = player.GetOtherClass();

                    m_storedEquipment[1, 0] = otherClass.GetEquippedEquipment(EquipmentSlotType.ButtonA);
                    m_storedEquipment[1, 1] = otherClass.GetEquippedEquipment(EquipmentSlotType.ButtonB);
                    m_storedEquipment[1, 2] = otherClass.GetEquippedEquipment(EquipmentSlotType.ButtonX);
                    m_storedEquipment[1, 3] = otherClass.GetEquippedEquipment(EquipmentSlotType.ButtonY);

                    ChangeEquipment(playerClass);
                    ChangeEquipment(otherClass);
                }
                else
                {
                    int playerIndex = player.playerIndex;

                    m_storedEquipment[playerIndex, 0] = playerClass.GetEquippedEquipment(EquipmentSlotType.ButtonA);
                    m_storedEquipment[playerIndex, 1] = playerClass.GetEquippedEquipment(EquipmentSlotType.ButtonB);
                    m_storedEquipment[playerIndex, 2] = playerClass.GetEquippedEquipment(EquipmentSlotType.ButtonX);
                    m_storedEquipment[playerIndex, 3] = playerClass.GetEquippedEquipment(EquipmentSlotType.ButtonY);

                    ChangeEquipment(playerClass);
                }
            }

            // Schedules DisplayMessageText by name after a delay of 2, with the basic-equipment
            // message id and a duration of 2, before the base OnEnter runs.
            Tweener.Tween.RunFunction(2, this, "DisplayMessageText", "LOC_ID_GAME_BASIC_EQUIPMENT", 2);
            base.OnEnter();
        }

        public override void OnExit()
        {
            for (int i = 0; i < Game.PlayerManager.activePlayerArray_count; i++)
            {
                PlayerObj player = Game.PlayerManager.activePlayerArray[i];
                PlayerClassObj playerClass = player.currentPlayerClass;

                if (Game.PlayerManager.isSinglePlayer && player.isHost)
                {
                    PlayerClassObj otherClass = player.GetOtherClass();

                    // If the host switched class during the arena, the current class is no longer
                    // row 0, so the two are swapped. Example: entering as Fighter (row 0) with
                    // Tank as other (row 1), then switching to Tank, still restores row 0 to
                    // Fighter and row 1 to Tank.
                    if (playerClass.classType != m_startingClass)
                    {
                        playerClass = player.GetOtherClass();
                        otherClass = player.currentPlayerClass;
                    }

                    playerClass.EquipEquipment(m_storedEquipment[0, 0]);
                    playerClass.EquipEquipment(m_storedEquipment[0, 1]);
                    playerClass.EquipEquipment(m_storedEquipment[0, 2]);
                    playerClass.EquipEquipment(m_storedEquipment[0, 3]);

                    otherClass.EquipEquipment(m_storedEquipment[1, 0]);
                    otherClass.EquipEquipment(m_storedEquipment[1, 1]);
                    otherClass.EquipEquipment(m_storedEquipment[1, 2]);
                    otherClass.EquipEquipment(m_storedEquipment[1, 3]);
                }
                else
                {
                    int playerIndex = player.playerIndex;

                    playerClass.EquipEquipment(m_storedEquipment[playerIndex, 0]);
                    playerClass.EquipEquipment(m_storedEquipment[playerIndex, 1]);
                    playerClass.EquipEquipment(m_storedEquipment[playerIndex, 2]);
                    playerClass.EquipEquipment(m_storedEquipment[playerIndex, 3]);
                }
            }

            base.OnExit();
        }

        /// <summary>
        /// Equips the four basic items for the class's type. A class type without a case here keeps
        /// its current equipment.
        /// </summary>
        private void ChangeEquipment(PlayerClassObj playerClass)
        {
            switch (playerClass.classType)
            {
                case ClassType.Engineer:
                {
                    playerClass.EquipEquipment(EquipmentType.ENG_BasicAttack);
                    playerClass.EquipEquipment(EquipmentType.ENG_BasicBigShot);
                    playerClass.EquipEquipment(EquipmentType.ENG_BasicDrone);
                    playerClass.EquipEquipment(EquipmentType.ENG_BasicRoll);
                    break;
                }
                case ClassType.Fighter:
                {
                    playerClass.EquipEquipment(EquipmentType.FTR_BasicAttack);
                    playerClass.EquipEquipment(EquipmentType.FTR_BasicCounter);
                    playerClass.EquipEquipment(EquipmentType.FTR_BasicLeap);
                    playerClass.EquipEquipment(EquipmentType.FTR_BasicSpin);
                    break;
                }
                case ClassType.Sniper:
                {
                    playerClass.EquipEquipment(EquipmentType.SNP_BasicBomb);
                    playerClass.EquipEquipment(EquipmentType.SNP_BasicEmpower);
                    playerClass.EquipEquipment(EquipmentType.SNP_BasicHook);
                    playerClass.EquipEquipment(EquipmentType.SNP_BasicShot);
                    break;
                }
                case ClassType.Tank:
                {
                    playerClass.EquipEquipment(EquipmentType.TNK_BasicAttack);
                    playerClass.EquipEquipment(EquipmentType.TNK_BasicDash);
                    playerClass.EquipEquipment(EquipmentType.TNK_BasicShield);
                    playerClass.EquipEquipment(EquipmentType.TNK_BasicShout);
                    break;
                }
            }
        }

        /// <summary>
        /// Clears the saved loadouts and drops the array before the base dispose.
        /// </summary>
        public override void Dispose()
        {
            if (IsDisposed == false)
            {
                Array.Clear(m_storedEquipment, 0, m_storedEquipment.Length);
                m_storedEquipment = null;

                base.Dispose();
            }
        }
    }
}
