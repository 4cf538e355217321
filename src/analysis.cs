using System.Xml.Serialization;

namespace blocky
{
    /// <summary>
    /// Fixed table of up to 1000 play session records, kept in one array so that XmlSerializer can
    /// write and read it as it is.
    /// </summary>
    public class analysis
    {
        // set the class up to save all of the data in easy marhsalling - cheated and stored it in a fixed array form ///

        public struct Statsgame //store all of sets data
        {
            public int count, world, wave, wavescore, expgained;
            public bool completed;
            public int timetaken;
        }
        /// <summary>
        /// The size 1000 is repeated as a literal in resetall, add and set, so all of these must
        /// change together.
        /// </summary>
        public Statsgame[] record = new Statsgame[1000]; //recording met

        /// <summary>
        /// Index of the last filled record; -1 means the table is empty.
        /// </summary>
        public int curentcount = -1;

        public void resetall()
        {
            curentcount = -1;
            for (int i = 0; i < 1000; i++)
            {
                // A count of -1 marks an unused slot, and set uses it to find where the data ends.
                record[i].count = -1;
                record[i].world = 0;
                record[i].wave = 0;
                record[i].wavescore = 0;
                record[i].expgained = 0;
                record[i].completed = false;
                record[i].timetaken = 0;
            }
        }

        public Statsgame[] what() { return record; }

        public void add(int worlda, int wavea, int wavescorea, int expgaineda, bool completeda, int timetakena)// add the next set of data
        {
            // Once index 999 is filled, further calls to add are silently ignored.
            if (curentcount < 999)
            {
                curentcount++;
                // Each record's count equals its own index, so a filled slot never holds -1.
                record[curentcount].count = curentcount;
                record[curentcount].world = worlda;
                record[curentcount].wave = wavea;
                record[curentcount].wavescore = wavescorea;
                record[curentcount].expgained = expgaineda;
                record[curentcount].completed = completeda;
                record[curentcount].timetaken = timetakena;
            }
        }

        /// <summary>
        /// Copies records until the first unused slot. The other array needs at least 1000 entries
        /// unless a -1 slot comes earlier.
        /// </summary>
        public void set(Statsgame[] other)// simple set to the data ..
        {
            for (int i = 0; i < 1000; i++)
            {
                if (other[i].count == -1)
                {
                    // For example, a first -1 at index 3 means slots 0 to 2 are filled, so
                    // curentcount becomes 2. Slots from that point on in record are marked
                    // unused, so records left from before are not read as data.
                    for (int j = i; j < 1000; j++)
                    {
                        record[j].count = -1;
                    }
                    curentcount = i - 1;
                    return;
                }

                record[i].count = other[i].count;
                record[i].world = other[i].world;
                record[i].wave = other[i].wave;
                record[i].wavescore = other[i].wavescore;
                record[i].expgained = other[i].expgained;
                record[i].completed = other[i].completed;
                record[i].timetaken = other[i].timetaken;
            }
            // All 1000 slots are filled.
            curentcount = 999;
        }
    }
}
