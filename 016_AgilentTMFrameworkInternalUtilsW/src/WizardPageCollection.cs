using System;
using System.Collections;
using System.Windows.Forms;
using Agilent.TMFramework.InternalUtils.WinForms;
using System.Collections.Generic;

namespace Agilent.TMFramework.InternalUtils.WinForms
{
    /// <summary>
    /// This represents a collection of wizard pages.
    /// </summary>
    [Serializable()]
    public class WizardPageCollection : CollectionBase
    {
        #region Data

        /// <summary>
        /// The parent wizard for all wizard pages in the collection.
        /// </summary>
        private Wizard m_wizardParent;

        #endregion

        #region Constructors

        /// <summary>
        /// Create a wizard page collection.
        /// </summary>
        /// <param name="wizardParent">The wizard that will contain this collection.</param>
        public WizardPageCollection(Wizard wizardParent)
        {
            // Only records the wizard; pages added later take this value when they go in.
            ParentWizard = wizardParent;
        }

        /// <summary>
        /// The constructor for a wizard page collection that takes another collection.
        /// </summary>
        /// <param name="wizardParent">The wizard that will contain this collection.</param>
        /// <param name="collection">The collection to use as an input.</param>
        public WizardPageCollection(Wizard wizardParent, WizardPageCollection collection)
            : this(wizardParent)
        {
            // Each page goes through Add, so every copied page is moved onto wizardParent, not
            // left on the source collection's wizard.
            AddRange(collection);
        }

        /// <summary>
        /// The constructor that takes an array of wizard pages.
        /// </summary>
        /// <param name="wizardParent">The wizard that will contain this collection.</param>
        /// <param name="array">The array to use as an input.</param>
        public WizardPageCollection(Wizard wizardParent, WizardPage[] array)
            : this(wizardParent)
        {
            // A null array throws NullReferenceException when its Length is read; a null item
            // throws inside Add.
            AddRange(array);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Get or sets the parent wizard of the collection.
        /// </summary>
        public Wizard ParentWizard
        {
            get { return m_wizardParent; }
            // Changing the parent later does not reach pages already in the collection; they keep
            // the wizard they were given when added.
            set { m_wizardParent = value; }
        }

        /// <summary>
        /// Operator that gets or sets at a particular index.
        /// </summary>
        public WizardPage this[int index]
        {
            get { return ((WizardPage)(List[index])); }
            // A null value is refused by List before the parent is copied, so no page is
            // half-attached.
            set 
            { 
                List[index] = value;
                // The page replaced at this index keeps its ParentWizard; it is not cleared.
                value.ParentWizard = ParentWizard; // propagate our parent wizard onto the page
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the given page to the end of the collection.  This will also attach the page onto
        /// the collection's parent wizard.
        /// </summary>
        /// <param name="value">The page to add.</param>
        /// <returns>The index of the added page.</returns>
        public int Add(WizardPage value)
        {
            // The parent is set before the page is stored, so a page that List refuses may still
            // point at this wizard.
            value.ParentWizard = ParentWizard; // propagate our parent wizard onto the page
            return List.Add(value);
        }

        /// <summary>
        /// Add a range to the page collection.
        /// </summary>
        /// <param name="value">The array of values to add to the collection.</param>
        public void AddRange(WizardPage[] value)
        {
            for (Int32 i = 0; (i < value.Length); i = (i + 1))
            {
                // Pages go in array order, so index i of the array ends up at Count+i of this
                // collection.
                Add(value[i]);
            }
        }

        /// <summary>
        /// Add a range to the page collection.
        /// </summary>
        /// <param name="value">The collection of values to add to the collection.</param>
        public void AddRange(WizardPageCollection value)
        {
            for (Int32 i = 0; (i < value.Count); i = (i + 1))
            {
                // Reads go through the typed indexer, so a non-page item in the source throws
                // InvalidCastException.
                Add(value[i]);
            }
        }

        /// <summary>
        /// Find out if the collection contains a page.
        /// </summary>
        /// <param name="value">The wizard page to look for in the collection.</param>
        /// <returns>True if the page exists in the collection.</returns>
        public bool Contains(WizardPage value)
        {
            // Uses the page's Equals, which is reference equality unless WizardPage overrides it.
            return List.Contains(value);
        }

        /// <summary>
        /// Copy the collection to an array.
        /// </summary>
        /// <param name="array">The target array.</param>
        /// <param name="index">The position to start at in the array.</param>
        public void CopyTo(WizardPage[] array, Int32 index)
        {
            ((ICollection)(List)).CopyTo(array, index);
        }

        /// <summary>
        /// Get the index of a specified page.
        /// </summary>
        /// <param name="value">The page to get the index of.</param>
        /// <returns>The index in the list, or -1 if the page is not found.</returns>
        public Int32 IndexOf(WizardPage value)
        {
            return List.IndexOf(value);
        }

        /// <summary>
        /// Add a page at a specified position in the collection.  This will also attach the page
        /// to the collection's parent wizard.
        /// </summary>
        /// <param name="index">The index to insert the page at</param>
        /// <param name="value">The page to insert.</param>
        public void Insert(Int32 index, WizardPage value)
        {
            // An index outside 0..Count throws here, before the page is given this wizard.
            // Inserting at Count appends.
            List.Insert(index, value);
            // Unlike Add, the parent is set only after the insert succeeds.
            value.ParentWizard = ParentWizard; // propagate our parent wizard onto the page
        }

        /// <summary>
        /// Get a customized enumerator of the wizard page collection.
        /// </summary>
        /// <returns>An enumerator. </returns>
        /// <seealso cref="IEnumerator"/>
        public new IEnumerator GetEnumerator()
        {
            // The returned enumerator fails with InvalidOperationException if the collection is
            // changed during the loop.
            return new WizardPageEnumerator(this);
        }

        /// <summary>
        /// Remove a page from the collection.
        /// </summary>
        /// <param name="value">The page to remove.</param>
        public void Remove(WizardPage value)
        {
            // A page not in the collection is ignored. A removed page keeps its ParentWizard.
            List.Remove(value);
        }

        #endregion

        #region WizardPageEnumerator class

        /// <summary>
        /// A custom enumerator for the WizardPageCollection.
        /// </summary>
        private class WizardPageEnumerator : IEnumerator
        {
            #region Data
            /// <summary>
            /// The base collection's enumerator.
            /// </summary>
            IEnumerator baseEnumerator;
            /// <summary>
            /// The list of objects to enumerate.
            /// </summary>
            IEnumerable temp;
            #endregion

            #region Constructor
            /// <summary>
            /// Constructor for the wizard page enumerator.
            /// </summary>
            /// <param name="mappings">The WizardPageCollection to enumerate.</param>
            public WizardPageEnumerator(WizardPageCollection mappings)
            {
                // Casting to IEnumerable calls CollectionBase.GetEnumerator, not the hiding "new"
                // method on this class. Calling that method would build another
                // WizardPageEnumerator and recurse without end.
                this.temp = (IEnumerable)mappings;
                baseEnumerator = temp.GetEnumerator();
            }
            #endregion


            #region Properties
            /// <summary>
            /// The current object in the list.
            /// </summary>
            public WizardPage Current
            {
                get
                {
                    // Before the first MoveNext, or after it returns false, reading this throws
                    // InvalidOperationException.
                    return (WizardPage)baseEnumerator.Current;
                }
            }
            /// <summary>
            /// The current object in the list.
            /// </summary>
            object IEnumerator.Current
            {
                get
                {
                    return baseEnumerator.Current;
                }
            }
            #endregion

            #region Methods
            /// <summary>
            /// Attempts to advance the collection to the next value.
            /// </summary>
            /// <returns>True if it was able to advance, false if there is no more values</returns>
            public bool MoveNext()
            {
                // Both MoveNext and Reset just forward, so this enumerator steps through the list
                // in index order, the same as the base list.
                return baseEnumerator.MoveNext();
            }
            /// <summary>
            /// Attempts to advance the collection to the next value.
            /// </summary>
            /// <returns>True if it was able to advance, false if there is no more values</returns>
            bool IEnumerator.MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            /// <summary>
            /// Resets the enumerator to the beginning.
            /// </summary>
            public void Reset() 
            {
                baseEnumerator.Reset();
            }

            /// <summary>
            /// Resets the enumerator to the beginning.
            /// </summary>
            void IEnumerator.Reset()
            {
                baseEnumerator.Reset();
            }
            #endregion
        }
        #endregion
    }
}
