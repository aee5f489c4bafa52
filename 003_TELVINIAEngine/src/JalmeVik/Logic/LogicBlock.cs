using System.Collections.Generic;
using cs.Blit;

namespace JalmeVik
{
    /// <summary>
    /// A choice of LogicSets: it holds its own copies of the sets given to it and picks one by weight (the percents
    /// given with each call, in the order the sets were added), leaving out sets whose Tag is on cooldown.
    /// </summary>
    public class LogicBlock : IDisposableObj
    {
        private RNG m_rng;
        private List<LogicSet> m_logicSets = new List<LogicSet>();
        private LogicSet m_activeLS;
        private bool m_isDisposed;

        public LogicBlock(RNG rng)
        {
            m_rng = rng;
        }

        #region Properties

        public LogicSet ActiveLS
        {
            get { return m_activeLS; }
            internal set { m_activeLS = value; }
        }

        /// <summary>The set that Predict will run, chosen ahead by the network authority (MakePrediction).</summary>
        public LogicSet n_predictedLS { get; internal set; }

        public bool IsActive { get { return m_activeLS != null && m_activeLS.IsActive; } }
        public bool IsDisposed { get { return m_isDisposed; } }

        #endregion

        public void AddLogicSet(params LogicSet[] logicSets)
        {
            foreach (LogicSet logicSet in logicSets)
            {
                LogicSet copy = logicSet.Clone();
                copy.m_block = this;
                m_logicSets.Add(copy);
            }
        }

        /// <summary>Picks ActiveLS (null when no set may run); cooldownTimers maps the tags on cooldown to their seconds left.</summary>
        public void CalculateActiveLS(Dictionary<string, float> cooldownTimers, params int[] percentParams)
        {
            m_activeLS = Choose(cooldownTimers, 0, percentParams);
        }

        public void Execute(Dictionary<string, float> cooldownTimers, params int[] percentParams)
        {
            CalculateActiveLS(cooldownTimers, percentParams);
            if (m_activeLS != null)
                m_activeLS.Execute();
        }

        /// <summary>
        /// Chooses now the set that Predict will run in secondsAhead seconds (cooldowns over by then count as over)
        /// and sends the choice to the other peers.
        /// </summary>
        public void MakePrediction(Dictionary<string, float> cooldownTimers, float secondsAhead, params int[] percentParams)
        {
            n_predictedLS = Choose(cooldownTimers, secondsAhead, percentParams);
            if (n_predictedLS != null)
                n_predictedLS.SendPrediction();
        }

        /// <summary>Runs the predicted set, on every peer alike, as the owner's current block.</summary>
        public void Predict()
        {
            if (n_predictedLS == null)
                return;

            m_activeLS = n_predictedLS;
            n_predictedLS = null;
            m_activeLS.MakeBlockCurrent();
            m_activeLS.ForceExecute();
        }

        public void Update(float elapsedSeconds)
        {
            if (m_activeLS != null)
                m_activeLS.Update(elapsedSeconds);
        }

        public void Stop()
        {
            if (m_activeLS != null)
                m_activeLS.Stop();
        }

        /// <summary>Stops and disposes the block's sets.</summary>
        public void Clear()
        {
            Stop();
            foreach (LogicSet logicSet in m_logicSets)
                logicSet.Dispose();
            m_logicSets.Clear();
            m_activeLS = null;
            n_predictedLS = null;
        }

        private LogicSet Choose(Dictionary<string, float> cooldownTimers, float secondsAhead, int[] percentParams)
        {
            int count = System.Math.Min(m_logicSets.Count, percentParams.Length);
            int total = 0;
            for (int i = 0; i < count; i++)
            {
                if (IsAvailable(i, cooldownTimers, secondsAhead, percentParams))
                    total += percentParams[i];
            }
            if (total <= 0)
                return null;

            int roll = m_rng.RandomInt(1, total);
            for (int i = 0; i < count; i++)
            {
                if (IsAvailable(i, cooldownTimers, secondsAhead, percentParams))
                {
                    roll -= percentParams[i];
                    if (roll <= 0)
                        return m_logicSets[i];
                }
            }
            return null;
        }

        private bool IsAvailable(int index, Dictionary<string, float> cooldownTimers, float secondsAhead, int[] percentParams)
        {
            float cooldown;
            return percentParams[index] > 0 &&
                   (cooldownTimers == null || !cooldownTimers.TryGetValue(m_logicSets[index].Tag, out cooldown) || cooldown <= secondsAhead);
        }

        public void Dispose()
        {
            if (!m_isDisposed)
            {
                Clear();
                m_rng = null;
                m_isDisposed = true;
            }
        }
    }
}
