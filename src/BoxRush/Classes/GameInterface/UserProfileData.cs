/*
 * Keeps a small player profile in public fields and saves it to, or loads it from, one file in the
 * application's isolated storage. The constructor loads at once, so a new instance holds whatever
 * the stored file yields. The file layout is a length byte followed by that many name bytes, then
 * three single-byte values (sound, unlocked levels, first-launch flag), then a length byte
 * followed by that many score bytes. ReadProfileDataFromIsolatedStorage and
 * WriteProfileDataToIsolatedStorage must keep these fields in the same order.
 */
using System.IO;
using System.IO.IsolatedStorage;
using System.Text;


namespace BoxRush.Classes.GameInterface
{
    class UserProfileData
    {

        /// <summary>
        /// Constructor reads as much data as possible from the IsolatedStorage
        /// </summary>

        public string UserName = "NoName";
        public byte sound = 1;
        public byte numLevelsUnLocked = 1;
        public byte FirstTimeLaunch = 1;
        public string Score = "0";
        public UserProfileData()
        {
            ReadProfileDataFromIsolatedStorage();

        }


        /// <summary>
        /// Reads profile data from the specified file in the IsolatedStorage
        /// </summary>
        public void ReadProfileDataFromIsolatedStorage()
        {
            IsolatedStorageFile ISO = IsolatedStorageFile.GetUserStoreForApplication();
            IsolatedStorageFileStream fStream = null;
            // The name is cleared before the open, so if the file is missing it stays empty rather
            // than "NoName". The empty catch below swallows any failure and keeps whatever fields
            // were already read.
            UserName = "";
            try
            {
                fStream = ISO.OpenFile("filedata.xml", System.IO.FileMode.Open);

                if (fStream != null)
                {
                    // The length prefix is a single byte, so it is between 0 and 255.
                    int count = fStream.ReadByte();
                    byte[] content = new byte[40];
                    fStream.Read(content, 0, count);
                    for (int i = 0; i < count; i++)
                    {
                        // Each byte becomes one char, which gives back the written text only when
                        // every character was a single byte.
                        UserName += (char)content[i];
                    }
                    sound = (byte)fStream.ReadByte();
                    numLevelsUnLocked = (byte)fStream.ReadByte();
                    FirstTimeLaunch = (byte)fStream.ReadByte();

                    int scorecount = fStream.ReadByte();
                    byte[] scorecontent = new byte[40000000];
                    fStream.Read(scorecontent, 0, scorecount);
                    Score = "";
                    for (int i = 0; i < scorecount; i++)
                    {
                        Score += (char)scorecontent[i];
                    }

                }
            }
            catch { }
            finally
            {
                if (fStream != null)
                    fStream.Close();
            }

        }

        /// <summary>
        /// Writes profile data into specified file in the IsolatedStorage
        /// </summary>
        public void WriteProfileDataToIsolatedStorage()
        {
            IsolatedStorageFile ISO = IsolatedStorageFile.GetUserStoreForApplication();
            IsolatedStorageFileStream fStream = null;
            // The name is always replaced with "SavedData" before saving, so the length check
            // below always passes and the whole record is written.
            UserName = "SavedData";

            // FileMode.Create replaces any existing file, so each save rewrites the whole profile.
            fStream = ISO.OpenFile("filedata.xml", System.IO.FileMode.Create);
            if (fStream != null)
            {
                if (UserName != null && UserName.Length > 0)
                {
                    byte count = (byte)UserName.Length;
                    fStream.WriteByte(count);
                    fStream.Write(Encoding.UTF8.GetBytes(UserName), 0, UserName.Length);
                    fStream.WriteByte(sound);
                    fStream.WriteByte(numLevelsUnLocked);
                    fStream.WriteByte(FirstTimeLaunch);

                    // Score is a string stored with a one-byte length. For example, "1250" writes
                    // the prefix 4 and then the bytes '1', '2', '5', '0', which the read side
                    // turns back into "1250".
                    byte scorecount = (byte)Score.Length;
                    fStream.WriteByte(scorecount);
                    fStream.Write(Encoding.UTF8.GetBytes(Score), 0, Score.Length);
                }

                fStream.Close();
            }
        }
    }
}
