/*
 * Keeps twelve persistent counters in pairs, one ...PlN and one ...RedN for each of the prefixes
 * f, s, h, n, e and t, and turns them into display strings. The shared instance is created the
 * first time the statistics property is read. Its constructor loads the counters from the isolated
 * storage file stats.txt, or zeroes them when that file is absent. save writes the ...PlN line
 * first and the ...RedN line second, the order in which restore reads them back, and each
 * percentage getter divides a ...RedN by its matching ...PlN.
 */
using System.IO.IsolatedStorage;
using System.IO;
namespace NineMens7.Game
{
    public class Statistics
    {
        /// <summary>
        /// Holds the single shared instance; it stays null until statistics is first read.
        /// </summary>
        private static Statistics _statistics;
        public static Statistics statistics
        {
            get
            {
                if (_statistics == null)
                {
                    _statistics = new Statistics();
                }
                return _statistics;
            }
        }
        public int fRedN
        {
            get;
            set;
        }

        public int sRedN
        {
            get;
            set;
        }

        public int hRedN
        {
            get;
            set;
        }

        public int nRedN
        {
            get;
            set;
        }
        
        public int eRedN
        {
            get;
            set;
        }

        public int tRedN
        {
            get;
            set;
        }

        public int fPlN
        {
            get;
            set;
        }

        public int sPlN
        {
            get;
            set;
        }

        public int hPlN
        {
            get;
            set;
        }

        public int nPlN
        {
            get;
            set;
        }
        
        public int ePlN
        {
            get;
            set;
        }

        public int tPlN
        {
            get;
            set;
        }

        /// <summary>
        /// Every instance reads the file on creation, not only the shared one, so a second instance
        /// starts from the last saved values rather than from the shared instance's in-memory
        /// counts.
        /// </summary>
        public Statistics()
        {
            restore();
        }

        public void save()
        {
            using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // OpenOrCreate keeps an existing file and writes from its start; both lines hold
                // six comma-separated integers and must keep this field order to match restore.
                using (IsolatedStorageFileStream newFile = isoStore.OpenFile("stats.txt",
                    FileMode.OpenOrCreate))
                {
                    using (StreamWriter sWriter = new StreamWriter(newFile))
                    {
                        string s = fPlN + "," + sPlN + "," + hPlN + "," + nPlN + "," + ePlN + "," + tPlN;
                        sWriter.WriteLine(s);
                        s = fRedN + "," + sRedN + "," + hRedN + "," + nRedN + "," + eRedN + "," + tRedN;
                        sWriter.WriteLine(s);
                        sWriter.Close();
                    }

                    newFile.Close();
                }
            }
            
        }

        /// <summary>
        /// Expects exactly two lines of six comma-separated integers; a missing line, fewer than
        /// six tokens or non-numeric text throws, and the exception escapes the constructor.
        /// </summary>
        private void restore()
        {
            using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // With no saved file every counter starts at zero and nothing is created here; the
                // file first appears when save runs.
                if (!isoStore.FileExists("stats.txt"))
                {
                    fPlN = 0;
                    sPlN = 0;
                    hPlN = 0;
                    nPlN = 0;
                    ePlN = 0;
                    tPlN = 0;
                    fRedN = 0;
                    sRedN = 0;
                    hRedN = 0;
                    nRedN = 0;
                    eRedN = 0;
                    tRedN = 0;
                    return;
                }
                using (IsolatedStorageFileStream newFile = isoStore.OpenFile("stats.txt",
                    FileMode.Open))
                {
                    using (StreamReader sReader = new StreamReader(newFile))
                    {
                        string line = sReader.ReadLine();
                        // Splitting on commas yields the tokens in f, s, h, n, e, t order; any
                        // tokens after the sixth are ignored.
                        string[] tokens = line.Split(new char[1] { ','});
                        fPlN = int.Parse(tokens[0]);
                        sPlN = int.Parse(tokens[1]);
                        hPlN = int.Parse(tokens[2]);
                        nPlN = int.Parse(tokens[3]);
                        ePlN = int.Parse(tokens[4]);
                        tPlN = int.Parse(tokens[5]);

                        line = sReader.ReadLine();
                        tokens = line.Split(new char[1] { ',' });
                        fRedN = int.Parse(tokens[0]);
                        sRedN = int.Parse(tokens[1]);
                        hRedN = int.Parse(tokens[2]);
                        nRedN = int.Parse(tokens[3]);
                        eRedN = int.Parse(tokens[4]);
                        tRedN = int.Parse(tokens[5]);
                        sReader.Close();
                    }

                    newFile.Close();
                }
            }

        }

        /// <summary>
        /// Counter as text, ready to assign to a TextBlock.
        /// </summary>
        public string fPl
        {
            get
            {
                return fPlN + "";
            }
        }

        public string sPl
        {
            get
            {
                return sPlN + "";
            }
        }

        public string hPl
        {
            get
            {
                return hPlN + "";
            }
        }

        public string nPl
        {
            get
            {
                return nPlN + "";
            }
        }
        
        public string ePl
        {
            get
            {
                return ePlN + "";
            }
        }

        public string tPl
        {
            get
            {
                return tPlN + "";
            }
        }

        public string fRed
        {
            get
            {
                // Whole percent, truncated: fRedN 1 of fPlN 3 gives 33.33, shown as "33%". With
                // fPlN 0 it shows "0%" instead of dividing by zero.
                return ((fPlN == 0) ? "0" : ((int)(fRedN * 100.0 / fPlN) + "")) + "%";
            }
        }

        public string sRed
        {
            get
            {
                return ((sPlN == 0) ? "0" : ((int)(sRedN * 100.0 / sPlN) + "")) + "%";
            }
        }

        public string hRed
        {
            get
            {
                return ((hPlN == 0) ? "0" : ((int)(hRedN * 100.0 / hPlN) + "")) + "%";
            }
        }
        
        public string nRed
        {
            get
            {
                return ((nPlN == 0) ? "0" : ((int)(nRedN * 100.0 / nPlN) + "")) + "%";
            }
        }
        
        public string eRed
        {
            get
            {
                return ((ePlN == 0) ? "0" : ((int)(eRedN * 100.0 / ePlN) + "")) + "%";
            }
        }

        public string tRed
        {
            get
            {
                return ((tPlN == 0) ? "0" : ((int)(tRedN * 100.0 / tPlN) + "")) + "%";
            }
        }

        public string fYe
        {
            get
            {
                // Complement taken from the unrounded share: with 1 of 3 it is 66.67, truncated to
                // "66%", so fRed and fYe can add up to 99. With fPlN 0 both show "0%".
                return ((fPlN == 0) ? "0" : ((int)(100.0 - fRedN * 100.0 / fPlN) + "")) + "%";
            }
        }

        public string sYe
        {
            get
            {
                return ((sPlN == 0) ? "0" : ((int)(100.0 - sRedN * 100.0 / sPlN) + "")) + "%";
            }
        }

        public string hYe
        {
            get
            {
                return ((hPlN == 0) ? "0" : ((int)(100.0 - hRedN * 100.0 / hPlN) + "")) + "%";
            }
        }

        public string nYe
        {
            get
            {
                return ((nPlN == 0) ? "0" : ((int)(100.0 - nRedN * 100.0 / nPlN) + "")) + "%";
            }
        }

        public string eYe
        {
            get
            {
                return ((ePlN == 0) ? "0" : ((int)(100.0 - eRedN * 100.0 / ePlN) + "")) + "%";
            }
        }

        public string tYe
        {
            get
            {
                return ((tPlN == 0) ? "0" : ((int)(100.0 - tRedN * 100.0 / tPlN) + "")) + "%";
            }
        }
    }
}
