/*
 * Holds a callback the launcher fills in so work handlers can report progress.
 */
using System;

namespace DmsNetCommon.Forms
{
    public class ProgressData
    {
        public Action<int> UpdateProgress
        {
            set;
            get;
        }
    }
}
