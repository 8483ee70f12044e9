/*
 * Keeps the five best scores. They are loaded from Scores.xml in the user's Documents folder at
 * construction, and the whole file is rewritten after each accepted save. A missing or unreadable
 * file starts an empty list.
 */
using ForestFlyer.Core.Helpers;
using ForestFlyer.Core.Models;
using ForestFlyer.Core.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace ForestFlyer.Core.Managers
{
    public class ScoreManager
    {
        private string filePath;
        private List<Score> scores;

        public List<Score> Scores { get => scores; }

        public ScoreManager()
        {
            filePath = Path.Combine(SystemProperties.DataFolderPath(), "Scores.xml");

            if (File.Exists(filePath))
            {
                try
                {
                    using (TextReader txtReader = new StreamReader(filePath))
                    {
                        XmlSerializer deserializer = new XmlSerializer(typeof(ScoreFile));
                        ScoreFile scoreFile = (ScoreFile)deserializer.Deserialize(txtReader);
                        scores = scoreFile.Scores;
                    }
                }
                catch (Exception ex)
                {
                    GameDebug.Log($"Exception during loading score: {ex.Message}", ".ctor");
                    scores = new List<Score>();
                }
            }
            else
            {
                scores = new List<Score>();
            }
        }

        public void SaveScore(Score score)
        {
            // The work runs on a background task, so the list and file change after SaveScore
            // returns.
            Task.Factory.StartNew(() =>
            {
                // Duplicates, as judged by Score equality, and zero scores are ignored.
                if (scores.Contains(score) || score.Value == 0)
                {
                    return;
                }

                scores.Add(score);
                // ToList builds a new list, so a list taken earlier from Scores does not see this
                // change. Example: 50, 40, 30, 20, 10 plus 35 sorts to six entries, and 10 is
                // dropped.
                scores = scores.OrderByDescending(x => x.Value).ToList();

                while (scores.Count > 5)
                {
                    scores.Remove(scores.Last());
                }

                try
                {
                    using (var writer = new StreamWriter(filePath))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(ScoreFile));

                        ScoreFile scoreFile = new ScoreFile();
                        scoreFile.Scores = scores;

                        serializer.Serialize(writer, scoreFile);
                    }
                }
                catch (Exception ex)
                {
                    // A failed write is only logged; the in-memory list keeps the new score.
                    GameDebug.Log($"Exception during saving score: {ex.Message}", nameof(SaveScore));
                }
            });
        }

        public Score GetMaxScore()
        {
            if (scores.Count > 0)
            {
                return scores.OrderByDescending(item => item.Value).First();
            }

            // An empty list gives a default Score instead of throwing.
            return new Score();
        }
    }
}
