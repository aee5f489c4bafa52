using System.Collections.Generic;
using Microsoft.Xna.Framework;

using JalmeVik;
namespace Brawler2D
{
    public class PlayerClassData : IDisposableObj
    {
		public string name;
        public int Health;
        public int Strength;
        public int Intelligence;
        public float Speed;
        public float PushMod;
        public string FullName;
        public Vector2 Scale;
        public float AnimationSpeed;
        private bool m_isDisposed;
        private List<string> m_comboAttackStrings;

        public List<string> attackStringList { get { return m_comboAttackStrings; } }

        public bool IsDisposed
        {
            get { return m_isDisposed; }
        }

        /// <summary>
        /// Creates a new PlayerClassData instance
        /// </summary>
        /// <param name="name">the name of the new player class instance</param>
        /// <param name="health">the player's baseHP</param>
        /// <param name="str">the player's base Strength</param>
        /// <param name="intelligence">the player's base Intelligence</param>
        /// <param name="speed">the player's base Speed</param>
        /// <param name="pushMod">the player's base Pushmod</param>
        /// <param name="animSpeed">the player's default animation speed</param>
        /// <param name="scale">the player's base visual scale</param>
        public PlayerClassData(string name, int health, int str, int intelligence, float speed, float pushMod, float animSpeed, float scale, string [] comboStrings)
        {
			this.name = name;
            Health = health;
            Strength = str;
            Intelligence = intelligence;
            Speed = speed;
            PushMod = pushMod;
            AnimationSpeed = 1.0f / animSpeed;
            Scale = new Vector2(scale, scale);
            m_comboAttackStrings = new List<string>();

            foreach (string s in comboStrings)
            {
                m_comboAttackStrings.Add(s);
            }
        }

        public void Dispose()
        {
            if(!this.IsDisposed)
            {
                m_isDisposed = true;
                m_comboAttackStrings.Clear();
                m_comboAttackStrings = null;
            }
        }
    }
}
