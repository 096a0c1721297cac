/*
 * Keeps game options in one lazily created instance that loads from application isolated storage
 * on first access. Changes are written back only when save is called, since the properties only
 * change memory.
 */
using System;
using System.Linq;
using System.IO.IsolatedStorage;

namespace NineMens7.Game
{
    public  class Settings
    {
        public enum boards{ six, nine, twelve};
        private static Settings _settings;
        public static Settings settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = new Settings();
                }
                return _settings;
            }
        }

        private Settings()
        {
            this.restore();
        }

        public bool canJump { get; set; }
        public int allowedPiece { get; set; }
        public bool redBegins { get; set; }
        public boards board { get; set; }

        public void save()
        {
            IsolatedStorageSettings sett=IsolatedStorageSettings.ApplicationSettings;

            saveSetting(sett, "jump", this.canJump);
            saveSetting(sett,"pieces", this.allowedPiece);
            saveSetting(sett,"red",this.redBegins);
            saveSetting(sett, "board", this.board);

            sett.Save();
        }

        /// <summary>
        /// Missing keys give defaults: jumping on, 9 pieces, the nine board, red begins. A stored
        /// value of another type turns into null with as, and .Value then throws.
        /// </summary>
        private void restore()
        {
            IsolatedStorageSettings sett=IsolatedStorageSettings.ApplicationSettings;
            if (sett.Contains("jump"))
            {
                this.canJump = (sett["jump"] as bool?).Value;
            }
            else
                this.canJump = true;

            if (sett.Contains("pieces"))
            {
                this.allowedPiece = (sett["pieces"] as int? ).Value;
            }
            else
                this.allowedPiece = 9;
            if (sett.Contains("board"))
            {
                this.board = (sett["board"] as boards? ).Value;
            }
            else
                this.board = boards.nine;
            if (sett.Contains("red"))
            {
                this.redBegins = (sett["red"] as bool? ).Value;
            }
            else
                this.redBegins = true;
        }

        /// <summary>
        /// Add creates a missing key and the indexer overwrites an existing one; nothing is
        /// persisted until sett.Save runs in save.
        /// </summary>
        private void saveSetting(IsolatedStorageSettings set, string name, Object value)
        {
            if (!set.Contains(name))
            {
                set.Add(name, value);
            }
            else
                set[name] = value;
        }
    }
}
