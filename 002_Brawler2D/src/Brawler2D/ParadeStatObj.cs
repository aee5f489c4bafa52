/*
 * Builds a small panel that shows an enemy's localized name, a "defeated" label, and two aligned
 * columns listing each active player's name and how many of that enemy they killed. LoadContent
 * creates and positions the four text children and must run before SetEnemyName or SetPlayerStats,
 * which only rewrite their text. SetEnemyName also widens the container's first child sprite to
 * fit the name. Draw keeps the panel horizontally locked to a target when one is set.
 */
using JalmeVik;
using Microsoft.Xna.Framework;

namespace Brawler2D
{
    internal class ParadeStatObj : BrawlerContainerObj
    {
        private BrawlerTextObj m_enemyName;

        private BrawlerTextObj m_defeatedText;

        private BrawlerTextObj m_playerNames;

        private BrawlerTextObj m_playerStats;

        public ParadeStatObj()
            : base("Parade_Stat_Container")
        {
        }

        public void LoadContent()
        {
            m_enemyName = new BrawlerTextObj("AllertaStencil35");
            m_enemyName.FontSize = 14f;
            m_enemyName.TextureColor = Color.Red;
            m_enemyName.AlignText(TextAlign.Center, WidthAlign.Center, HeightAlign.Center);
            m_enemyName.Position = new Vector2(0f, -65f);
            AddChild(m_enemyName);
            m_defeatedText = new BrawlerTextObj("LoveYa35");
            m_defeatedText.FontSize = 10f;
            m_defeatedText.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Center);
            m_defeatedText.Text = LocaleBuilder.getString("LOC_ID_CREDITS_DEFEATED", m_defeatedText);
            m_defeatedText.Position = new Vector2(90f, -45f);
            m_defeatedText.TextureColor = new Color(51, 51, 51);
            AddChild(m_defeatedText);
            m_playerNames = new BrawlerTextObj("LoveYa35");
            m_playerNames.FontSize = 10f;
            m_playerNames.AlignText(TextAlign.Left, WidthAlign.Left, HeightAlign.Center);
            m_playerNames.Position = new Vector2(-95f, -18f);
            m_playerNames.TextureColor = m_defeatedText.TextureColor;
            // Placeholder rows that stay visible if SetPlayerStats finds no active players.
            m_playerNames.Text = "Player 1\nPlayer 2\nPlayer 3\nPlayer 4".ToUpper();
            AddChild(m_playerNames);
            m_playerStats = new BrawlerTextObj("Banger35");
            m_playerStats.FontSize = 8f;
            m_playerStats.TextureColor = m_playerNames.TextureColor;
            m_playerStats.AlignText(TextAlign.Right, WidthAlign.Right, HeightAlign.Center);
            // Reuses the label's X and the names' Y so the right-aligned numbers end under the
            // right edge of "defeated" and each count sits on the same line as its player name.
            m_playerStats.Position = new Vector2(m_defeatedText.X, m_playerNames.Y);
            m_playerStats.Text = "999\n999\n999\n999";
            AddChild(m_playerStats);
        }

        public void SetEnemyName(string locString)
        {
            m_enemyName.Text = LocaleBuilder.getString(locString, m_enemyName);
            SpriteObj spriteObj = GetChildAt(0) as SpriteObj;
            // Resetting to 1 first means the next line divides by the sprite's width at scale 1,
            // not a width left stretched by an earlier name.
            spriteObj.ScaleX = 1f;
            // Adds 50 units of padding; e.g. a 300-wide name on a 250-wide sprite gives 350 / 250
            // = 1.4, while a 150-wide name gives 0.8 and is clamped back to 1 below, so the sprite
            // never shrinks.
            spriteObj.ScaleX = (m_enemyName.Bounds.Width + 50f) / spriteObj.Bounds.Width;
            if (spriteObj.ScaleX < 1f)
            {
                spriteObj.ScaleX = 1f;
            }
        }

        public void SetPlayerStats(GameController game, EnemyType enemy)
        {
            if (game.PlayerManager.numActivePlayers > 0)
            {
                m_playerNames.Text = "";
                m_playerStats.Text = "";
                // Counts for the basic turtle boss are looked up under the advanced turtle's type
                // instead.
                if (enemy == EnemyType.Boss_Turtle)
                {
                    enemy = EnemyType.Boss_Turtle_Advanced;
                }
                // This miniboss comes in two enemy types, so each player's row shows the sum of
                // both kill counts.
                if (enemy == EnemyType.Enemy_Hoplite_Miniboss)
                {
                    PlayerManager playerManager = game.PlayerManager;
                    int activePlayerArray_count = playerManager.activePlayerArray_count;
                    for (int i = 0; i < activePlayerArray_count; i++)
                    {
                        PlayerObj playerObj = playerManager.activePlayerArray[i];
                        int numEnemiesKilled = playerObj.GetNumEnemiesKilled((int)EnemyType.Enemy_Hoplite_Miniboss);
                        int numEnemiesKilled2 = playerObj.GetNumEnemiesKilled((int)EnemyType.Enemy_Hoplite_Miniboss2);
                        // Every row ends in a newline so name line i and stat line i stay paired
                        // across the two text columns.
                        m_playerNames.Text = m_playerNames.Text + playerObj.playerName + "\n";
                        m_playerStats.Text = m_playerStats.Text + (numEnemiesKilled + numEnemiesKilled2) + "\n";
                    }
                    return;
                }
                PlayerManager playerManager2 = game.PlayerManager;
                int activePlayerArray_count2 = playerManager2.activePlayerArray_count;
                for (int j = 0; j < activePlayerArray_count2; j++)
                {
                    PlayerObj playerObj2 = playerManager2.activePlayerArray[j];
                    m_playerNames.Text = m_playerNames.Text + playerObj2.playerName + "\n";
                    m_playerStats.Text = m_playerStats.Text + playerObj2.GetNumEnemiesKilled((int)enemy) + "\n";
                }
            }
        }

        public override void Draw(Camera2D camera, float elapsedSeconds)
        {
            if (target != null)
            {
                // Only X follows the target; Y keeps whatever was set.
                X = target.X + targetOffsetX;
            }
            base.Draw(camera, elapsedSeconds);
        }

        public override void Dispose()
        {
            // The guard makes a second Dispose call do nothing.
            if (!base.IsDisposed)
            {
                m_enemyName = null;
                m_defeatedText = null;
                m_playerNames = null;
                m_playerStats = null;
                base.Dispose();
            }
        }
    }
}
