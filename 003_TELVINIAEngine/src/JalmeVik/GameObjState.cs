namespace JalmeVik
{
    /// <summary>
    /// What peers send each other of an object, filled by GameObj.ToGameObjState.
    /// flip is a SpriteEffects, sprite a SpriteLibrary index, flags bits that the object's class defines.
    /// </summary>
    public struct GameObjState
    {
        public int guid;
        public int type;
        public float x;
        public float y;
        public float rotation;
        public int flip;
        public float orientation;
        public int sprite;
        public int frame;
        public float speed;
        public float health;
        public int state;
        public int flags;
    }
}
