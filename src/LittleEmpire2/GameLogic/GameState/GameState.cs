namespace LittleEmpire2.GameLogic.GameState
{
    /// <summary>
    /// One mode of the game (login, city, battle...). GameStateMgr enters it with the param of the
    /// switch, updates it every frame while it is active, and exits it before the next one.
    /// </summary>
    public abstract class GameState
    {
        protected int id;

        public GameState(int id)
        {
            this.id = id;
        }

        public int ID
        {
            get { return id; }
        }

        /// <summary>
        /// Whether a switch that asks for the scene has to load it; a state whose scene is still
        /// loaded says false.
        /// </summary>
        public virtual bool NeedSwitchingScene
        {
            get { return true; }
        }

        public virtual void Enter(GameStateParam param)
        {
        }

        public virtual void Update()
        {
        }

        public virtual void Exit()
        {
        }

        public virtual void OnGUI()
        {
        }
    }
}
