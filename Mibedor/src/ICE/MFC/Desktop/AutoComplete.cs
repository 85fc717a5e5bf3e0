// Auto complete form history

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Mibedor.ICE.MFC.Desktop
{
    class AutoComplete
    {
        // Record
        public struct Record
        {
            public String		UserPrompt;	
            public String		FormName;

            // Constructor
            public Record(String userPrompt, String formName)
            {
                UserPrompt = userPrompt;
                FormName = formName;
            }
        } 

        /// <summary>
        /// Kept sorted by UserPrompt after every add, so lookups and published prompts follow that
        /// order.
        /// </summary>
        private List<Record> list = new List<Record>();


        // Sorter
		class sorter: IComparer<Record>
		{
			public int Compare(Record x, Record y)
			{
				// string.Compare is culture-sensitive and places a null prompt before any non-null
				// one.
				return string.Compare(x.UserPrompt, y.UserPrompt);
			}
		}

        private sorter iSorter = new sorter();

        public AutoComplete()
        {

        }

        public AutoComplete(IEnumerable<Record> collection)
        {
            this.AddRange(collection);
        }

        public void Add(Record rec)
        {
            list.Add(rec);
            // The whole list is re-sorted on each add; List.Sort is unstable, so records sharing a
            // prompt may swap order.
            list.Sort(iSorter);
        }

        public void Add(String userPrompt, String formName)
        {
            list.Add(new Record(userPrompt, formName));
            list.Sort(iSorter);
        }

        public void AddRange(IEnumerable<Record> collection)
        {
            list.AddRange(collection);
            // The collection is appended in full and then sorted once, rather than sorting per
            // item.
            list.Sort(iSorter);
        }

        public AutoCompleteStringCollection PublishUserPrompts()
        {
            // Build a collection from set of user prompts
            AutoCompleteStringCollection a = new AutoCompleteStringCollection();
            // Prompts are copied in sorted order, and duplicate prompts are kept.
            for (int i = 0; i < list.Count; i++)
                a.Add(list[i].UserPrompt);

            return a;
        }

        public String GetFormName(String userPrompt)
        {
            // Linear scan with ordinal ==, which is stricter than the sort's comparison; the first
            // match wins, and null is returned when nothing matches.
            for (int i = 0; i < list.Count; i++)
                if (list[i].UserPrompt == userPrompt)
                    return list[i].FormName;
            return null;
        }
    }
}
