/*
 * Centers a table of strings on the viewport. Update measures every cell at the current system
 * scale to find the widest entry per column, the table height and the top-left start. Draw depends
 * on those results, so Update must run before the first Draw. Draw prints only the first two cells
 * of each row, so a row with fewer than two cells throws on indexing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using ForestFlyer.Core.Helpers;

namespace ForestFlyer.Core.Controls
{
    public class ScoreTable : Control
    {
        SpriteFont font;
        List<List<string>> content;

        Vector2 startPosition;
        Vector2 centerPosition;

        float lineHeight;
        List<float> cellWidths;

        int cellSpacing;

        public ScoreTable(string fontPath, List<List<string>> content, int cellSpacing, ContentManager contentManager, GraphicsDevice graphicsDevice) : base("ScoreTable", contentManager, graphicsDevice)
        {
            font = contentManager.Load<SpriteFont>(fontPath);
            this.content = content;
            this.cellSpacing = cellSpacing;
            cellWidths = new List<float>();
        }

        public override void Update(GameTime gameTime)
        {
            cellWidths.Clear();

            // Line height is taken from the height of "X" times the system scale.
            lineHeight = font.MeasureString("X").Y * SystemProperties.Scale(graphicsDevice, 0);
            centerPosition = new Vector2(graphicsDevice.Viewport.Bounds.Width / 2, graphicsDevice.Viewport.Bounds.Height / 2);

            // Gaps between rows are added in unscaled pixels, matching Draw. Example: 3 rows,
            // lineHeight 40 and spacing 10 give a height of 140.
            Vector2 tableSize = new Vector2(0, content.Count * lineHeight + (content.Count - 1) * cellSpacing);
            foreach (List<string> line in content)
            {
                int index = 0;
                foreach (string cell in line)
                {
                    // Each measured width already includes one spacing, scaled along with the
                    // text.
                    float cellWidth = (font.MeasureString(cell).X + cellSpacing) * SystemProperties.Scale(graphicsDevice, 0);

                    // The first row that reaches a column creates its entry, and later rows only
                    // widen it, so rows of different lengths are accepted.
                    if (cellWidths.Count <= index)
                    {
                        cellWidths.Add(cellWidth);
                    }
                    else
                    {
                        if (cellWidths[index] < cellWidth) cellWidths[index] = cellWidth;
                    }

                    index++;
                }
            }

            // The width is that of the columns as drawn, one more spacing apart, less the trailing
            // spacing of the last one, taken off at the scale it was added.
            tableSize.X = cellWidths.Sum() + (cellWidths.Count - 1) * cellSpacing - cellSpacing * SystemProperties.Scale(graphicsDevice, 0);

            // Example: center (400, 300) and a table of 300 by 140 give a start of (250, 230).
            startPosition = new Vector2(centerPosition.X - tableSize.X / 2, centerPosition.Y - tableSize.Y / 2);
        }

        public override void Draw(SpriteBatch spriteBatch)
        {
            int renderedLines = 0;
            foreach (List<string> line in content)
            {
                spriteBatch.DrawString(font, line[0], new Vector2(startPosition.X, startPosition.Y + renderedLines * lineHeight + renderedLines * cellSpacing), Color.White, 0, Vector2.Zero, SystemProperties.Scale(graphicsDevice, 0), SpriteEffects.None, 0);
                // The second column starts after the first column's width, which already holds one
                // scaled spacing, plus one more unscaled spacing.
                spriteBatch.DrawString(font, line[1], new Vector2(startPosition.X + cellWidths[0] + cellSpacing, startPosition.Y + renderedLines * lineHeight + renderedLines * cellSpacing), Color.White, 0, Vector2.Zero, SystemProperties.Scale(graphicsDevice, 0), SpriteEffects.None, 0);

                renderedLines++;
            }
        }
    }
}
