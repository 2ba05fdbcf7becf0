using System;
using System.Reflection;
using System.Data;
using System.ComponentModel;

namespace Agilent.TMFramework.ResultsManagement
{
    /// <summary>
    /// A <see cref="ResultField"/> is a key/value pair typically used to describe the actual
    /// results of test operations.  While the key is simply a string, multiple types
    /// are supported for the value. Supported types include a strings, numbers, and booleans.
    /// <see cref="ResultField"/>'s can also be used to describe unit decorations for numeric values.
    /// Finally, <see cref="ResultField"/>'s can also have another special value: a <see cref="ResultFieldList"/>.
    /// This allows fields to describe more complicated structures.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Key/values that are decorations for a numeric value are considered sub of the numeric value.
    /// Legal sub keys are as follows:
    /// </para>
    /// 
    /// <para>
    /// <b>Value</b> [double] The unscaled value of the number. This means that the value has been coverted
    /// to account for the Decade, Prefix, and SignificantDigits decorations.  This numeric may be an integer
    /// or a floating point number.
    /// </para>
    /// <para>
    /// <b>Decade</b> [integer] A multiplier of 10.  [10^Decade]
    /// </para>
    /// <para>
    /// <b>Prefix</b> [enum of SiPrefix] A multiplier of (10^(SiPrefix*3)).
    /// </para>
    /// <para>
    /// <b>Units</b> [string] the units of the value (after the scaling as described above).  For example,
    /// seconds, uA, Hz, etc. are typical values.
    /// </para>
    /// <para>
    /// <b>SignificantDigits</b> [integer] number of significant digits (decimal digits to display after
    /// the decimal point, where the value has been scaled by the decade and prefix). This accept to values in the
    /// range 0 to 99.
    /// </para>
    /// <para>
    /// <b>IntegerFormat</b> [enum of IntegerFormats] format of an integer value that should be used for
    /// on interfaces (e.g. operator GUI's, reports, log files, etc.).
    /// </para>
    /// <para>
    /// <b>StringFormat</b> [enum of StringFormats] format of a string value that should be used for
    /// on interfaces (e.g. operator GUI's, reports, log files, etc.).
    /// </para>
    /// <para>
    /// <b>HasBeenScaled</b> [boolean] whether or not the <see cref="Value"/> field of the result field has
    /// had the decade and prefix factors in included in its value.
    /// </para>
    /// <para>
    /// <b>Hint</b> {(string)[, (string)]...} List of hints, where a hint is typically used as a
    /// property on a GUI widget (e.g. numeric updown widget).
    /// </para>
    /// </remarks>
    [TypeConverter(typeof(Agilent.TMFramework.ResultsManagement.FieldConverter))]
    public sealed class ResultField : IFormattable, System.IComparable
    {
        #region internal members

        #region constructors

        // This constructor has no name. It is only used by RawPerformanceNew, which assigns
        // the name and the value afterwards.
        private ResultField()
        {
            m_name = null;
            m_next = null;
            m_owner = null;
            m_value = null;
        }

        private ResultField(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name", 
                                                ResMgr.ResultFieldNameIsNull);
            }

            if (name.Length == 0)
            {
                throw new ArgumentException(ResMgr.ResultFieldNameIsEmpty, "name");
            }

            // The name is passed through ResultNames.Add so that every field stores the same
            // string instance for a given name; AddField depends on this when it compares names by
            // reference.
            m_name = ResultNames.Add(name);
            m_next = null;
            m_owner = null;
            m_value = null;
        }

        private ResultField(string name, object value)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name", ResMgr.ResultFieldNameIsNull);
            }

            if (name.Length == 0)
            {
                throw new ArgumentException(ResMgr.ResultFieldNameIsEmpty, "name");
            }

            // The name is interned here as in the other constructor, so reference comparisons on
            // names stay valid.
            m_name = ResultNames.Add(name);
            m_next = null;
            m_owner = null;

            // Use the property (instead of directly setting the member) because additional logic in the property
            // setter is necessary in this case.
            Value = value;
        }
        #endregion  // constructors

        #region object pool
        // We are optimizing to reduce dynamic memory allocation.  One way that we do so
        // is by reusing objects rather than letting garbage collection delete them and rely
        // on the framework to allocate new memory for new objects.

        // This static member maintains a list of ready to use fields
        private static ResultField s_fieldPool = null;
        
        /// a synchronization object for operating on s_fieldPool.
        private static object s_fieldPoolSyncObject = new object();

        // This static member holds the number of fields in the pool
        private static long s_fieldCount = 0;

        // For performance analysis/tuning, this counter tracks the allocation of new
        // objects (i.e. number of subs that needed to be allocated as opposed to reused)
        private static long s_fieldNewed = 0;
        
        /// <summary>
        /// This method allocates a new field object and initializes it. If the pool of objects is preallocated,
        /// the object will get its next instance from the pool.
        /// </summary>
        /// <param name="name">The name of the field.</param>
        /// <returns>The new field.</returns>
        /// <exception cref="ArgumentNullException">If <paramref name="name"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException">If <paramref name="name"/> is empty (zero length).</exception>
        internal static ResultField New(string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name", ResMgr.ResultFieldNameIsNull);
            }

            if (name.Length == 0)
            {
                throw new ArgumentException(ResMgr.ResultFieldNameIsEmpty, "name");
            }
            // Both pool paths run under the lock, because the pool is a singly linked stack shared
            // by all threads. Popping the head and decrementing the count must happen together.
            ResultField r;
            lock (s_fieldPoolSyncObject)
            {
                if (s_fieldPool == null)
                {
                    // The pool is null, allocate a new one
                    s_fieldNewed++;
                    r = new ResultField(name);
                }
                else
                {
                    // Grab the object from the pool

                    // Grab it and move the pointer
                    r = s_fieldPool;
                    // The pool is chained through m_next, so m_next must be cleared before the
                    // field is handed out. If it were not, the new field would still link to the
                    // rest of the pool.
                    s_fieldPool = s_fieldPool.m_next;

                    // initialize the member variables
                    r.m_name = ResultNames.Add(name);
                    // A recycled field can still hold the value from its earlier use, so the value
                    // is cleared. m_owner was already cleared in ReclaimField.
                    r.m_value = null;
                    r.m_next = null;

                    // decrement the pool count
                    s_fieldCount--;
                }
            }

            return r;
        }

        /// <summary>
        /// This is the pooled counterpart of the two-argument constructor. Only the freshly
        /// allocated path goes through the Value setter, which can break objects apart into
        /// subfields. The recycled path stores the value directly and only sets up the parent link
        /// for a ModifiableResultFieldList.
        /// </summary>
        private static ResultField New (string name, object value)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name", ResMgr.ResultFieldNameIsNull);
            }

            if (name.Length == 0)
            {
                throw new ArgumentException(ResMgr.ResultFieldNameIsEmpty, "name");
            }

            ResultField r;
            lock (s_fieldPoolSyncObject)
            {
                if (s_fieldPool == null)
                {
                    // The pool is null, allocate a new one
                    s_fieldNewed++;
                    r = new ResultField(name, value);
                }
                else
                {
                    // Grab the object from the pool

                    // Grab it and move the pointer
                    r = s_fieldPool;
                    s_fieldPool = s_fieldPool.m_next;

                    // initialize the member variables
                    r.m_name = ResultNames.Add(name);

                    // Doing the next line for the purpose of clearing any fields that are left in the last
                    // instance before we create a new instance, assign a value, and possibly garbage collect
                    // some memory, so that the memory that is still in use by that last instance will go
                    // away.  Just need to set the "m_next" to point to null.
                    r.m_next = null;

                    // decrement the pool count
                    s_fieldCount--;

                    // The value is assigned directly without the Value setter, so no null check or
                    // decomposition happens on this path.
                    r.m_value = value;

                    if (value is ModifiableResultFieldList)
                    {
                        // The value coming in is a fields, set the m_parentField member variable of the fields
                        // to indicate which field contains this fields.
                        ((ModifiableResultFieldList)r.m_value).m_parentField = r;
                    }

                }
            }

            return r;
        }


        // These constructors are only used by the RawPerformance wrapper method.  They are
        // very similiar to the "New" method, except that they take less time.
        internal static ResultField RawPerformanceNew(string atomizedName, object value)
        {
            // No empty-name check is made here. The caller must pass a name that has already been
            // interned, and a null value is allowed, which leaves an empty field.
            if (atomizedName == null)
            {
                throw new ArgumentNullException("name", ResMgr.ResultFieldNameIsNull);
            }


            ResultField r = null;
            
            lock (s_fieldPoolSyncObject)
            {
                if (s_fieldPool == null)
                {
                    s_fieldNewed ++;
                    // The constructor with no arguments is used so that the name and value can be
                    // set after the if/else, once for both paths.
                    r = new ResultField();
                }
                else
                {
                    r = s_fieldPool;
                    s_fieldPool = s_fieldPool.m_next;
                    r.m_next = null;
                    s_fieldCount--;
                }

                // The name is stored without interning, so callers must pass literals or names
                // already returned by ResultNames.Add; otherwise the reference comparison in
                // AddField fails.
                r.m_name = atomizedName;
                r.m_value = value;

                if (value is ModifiableResultFieldList)
                {
                    // The value coming in is a fields, set the m_parentField member variable of the fields
                    // to indicate which field contains this fields.
                    ((ModifiableResultFieldList)r.m_value).m_parentField = r;
                }
            }

            return r;
        }

        /// <summary>
        /// Reclaims an entire list of fields, any children they have, and any children those have,
        /// etc.  Resets the field's properties prior to adding it back to the pool.
        /// </summary>
        internal static void ReclaimField(ResultField field)
        {
            // This method will update the owner list.

            while (field != null)
            {
                // Go through the linked list, resetting properties, and putting them back in the pool
                ResultField f = field;
                // The next link is read before f is reset, because resetting f clears m_next, and
                // that is the only route to the rest of the chain.
                field = field.m_next;

                f.m_next = null;
                f.m_owner = null;
                
                if (f.m_value != null)
                {
                    // Nested lists are returned to the pool recursively first, so an entire tree
                    // goes back in a single call.
                    ModifiableResultFieldList fields = f.m_value as ModifiableResultFieldList;
                    if (fields != null)
                    {
                        //return back the sub-ResultFields to the pool
                        ModifiableResultFieldList.ReclaimFields(fields);
                    }
                    f.m_value = null;
                }

                // Add this field back into the pool
                lock (s_fieldPoolSyncObject)
                {
                    // The field is pushed onto the head of the pool stack, and m_next becomes the
                    // pool link.
                    f.m_next = s_fieldPool;
                    s_fieldPool = f;
                    s_fieldCount++;
                }
            }
        }

        #endregion // Object pool


        #endregion // internal members

        #region public members

        /// <summary>
        /// Gets the name of the field.
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
        }

        /// <summary>
        /// Gets the value of the <see cref="ResultField"/>. It can be <see langword="null"/>.
        /// If accessing a subfield's value directly and that subfield does not already exist, the
        /// subfield will be automatically created and value will equal the newly created subfield.
        /// If the value object is a <see cref="ResultFieldList"/> (which indicates that this field has
        /// subfields), every operation on the value is performed on the field list (e.g. IEnumerable
        /// operations).  To access the value itself, you must use the <see cref="ResultFieldList.FirstField"/>
        /// property.
        /// </summary>
        /// <exception cref="ArgumentNullException">If setting the property and the value is <see langword="null"/>.</exception>
        public object Value
        {
            // Reading this property is never side-effect free. A null value is replaced on the
            // spot with an empty ModifiableResultFieldList that has this field as its parent.
            // HasSubfields is true afterwards, and ToString and IsNumeric work on that list.
            get
            {
                // if the value is null, create a new fields as a container for the data
                // and then set the value to that fields.
                //
                if (m_value == null)
                {
                    m_value = ModifiableResultFieldList.New();
                    ((ModifiableResultFieldList)m_value).m_parentField = this;
                }

                // Return the value
                return m_value;
            }

            // The order of the checks matters. Lists, fields, DateTime, string, enums and
            // primitives are stored as they are, before the reflection step, which would otherwise
            // break these types into their public members.
            set
            {
                // Verify the new value is not null
                if (value == null)
                {
                    throw new ArgumentNullException("Value");
                }

                Type t = value.GetType();

                // First look to see if the value is already a special type that we want to leave alone.
                if (value is ModifiableResultFieldList)
                {
                    // Leave the value as a fields.  Set the member field in the contained fields object to
                    // indicate that this field is the parent of that fields.
                    m_value = value;
                    ((ModifiableResultFieldList)m_value).m_parentField = this;
                    return;
                }

                // Only the inner value of the other field is copied. If that value is a list, the
                // same list instance becomes shared, and its parent link still points at the other
                // field.
                if (value is ResultField)
                {
                    // If the value is a field, just take its value and disregard the field itself.
                    m_value = (((ResultField)value).m_value);
                    return;
                }

                if (value is DateTime)
                {
                    m_value = value;
                    return;
                }

                if (value is string)
                {
                    // Save off the string, because we want to short-circuit just save the string as the value.
                    m_value = value;
                    return;
                }

                // Remaining special types: Enum (don't decompose enums), arrays (leave them alone)
                if (t.IsEnum)
                {
                    m_value = value;
                    return;
                }


                // If the value is an array, do not attempt to explode them.
                if (t.IsPrimitive)
                {
                    // Primitives (except for arrays) cannot be used to decompose fields, so therefore
                    // save it off as a value.
                    m_value = value;
                    return;
                }


                // This stays null until a member with a non-null value is found. If none is found,
                // the object is stored as it is below.
                ModifiableResultFieldList valueFields = null;


                // This logic is to decompose objects into fields.
                if (!t.IsArray && !t.IsSubclassOf(typeof(DataTable)) && t.IsClass)
                {
                    FieldInfo[] infos = t.GetFields(BindingFlags.Instance | BindingFlags.Public);

                    foreach (FieldInfo info in infos)
                    {
                        string name = info.Name;
                        object fieldValue = info.GetValue(value);
                        if (fieldValue != null)
                        {
                            // Create the fields if necessary
                            if (valueFields == null)
                            {
                                valueFields = ModifiableResultFieldList.New();
                            }

                            if (valueFields.Contains(name))
                            {
                                // When a name repeats, for example a hidden member, the later
                                // value overwrites the earlier one instead of adding a second
                                // entry.
                                valueFields[name].Value = fieldValue;
                            }
                            else
                            {
                                // Add the field contains this value
                                valueFields.AddValue(name, fieldValue);
                            }
                        }
                    }

                    // Grab the properties
                    object[] propertyParameters = new object[0];
                    PropertyInfo[] propertyInfos = t.GetProperties(BindingFlags.Instance | BindingFlags.Public);

                    foreach (PropertyInfo pInfo in propertyInfos)
                    {
                        MethodInfo method = pInfo.GetGetMethod(false);
                        string name = pInfo.Name;

                        // Every getter that throws is skipped, and the property is simply left out.
                        try
                        {
                            object propertyValue = method.Invoke(value, propertyParameters);
                            if (propertyValue != null)
                            {
                                // Create the fields if necessary
                                if (valueFields == null)
                                {
                                    valueFields = ModifiableResultFieldList.New();
                                }

                                if (valueFields.Contains(name))
                                {
                                    valueFields[name].Value = propertyValue;
                                }
                                else
                                {
                                    // Add a field that contains this value
                                    valueFields.AddValue(name, propertyValue);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // eat up any errors.
                            string s = e.Message;
                        }
                    }

                    // We found something and successfully decomposed the class
                }


                // An object with no non-null public fields or readable properties is stored as a
                // single opaque value.
                if (valueFields == null || valueFields.Count == 0)
                {
                    // There are no special fields, or we switched the value to one of the special types, and thus we
                    // do not need to decompose any values... just save the value and return
                    m_value = value;
                }
                else
                {
                    // There were some special fields to decompose
                    // Save off the fields as the value.
                    m_value = valueFields;

                    // Set the parent field to be this field.
                    ((ModifiableResultFieldList)m_value).m_parentField = this;
                }
            }
        }

        /// <summary>
        /// Units must not be null, because units.Length is read without a check. SignificantDigits
        /// must be in the range 0 to 99.
        /// </summary>
        internal void SetValue(double value, SiPrefix prefix, string units, int significantDigits)
        {
            if (!Enum.IsDefined(typeof(SiPrefix), prefix))
            {
                throw new ArgumentOutOfRangeException("prefix", prefix, ResMgr.EnummerationIsNotValid(prefix.ToString(), "SiPrefix"));
            }
            if (significantDigits < 0 || significantDigits > 99)
            {
                throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
            }

            // When no decoration is given, the double is stored directly and no list is created.
            // The resulting shape is the same as plain assignment.
            if (prefix == SiPrefix.none && units.Length == 0 && significantDigits == 0)
            {
                // For efficiency, fold everything into the value.
                Value = value;
                return;
            }


            // The list is attached before it is filled, so its parent link is already set.
            // Decorations are added only when they differ from their defaults, so readers must
            // treat a missing Prefix, Units or SignificantDigits as the default.
            ModifiableResultFieldList fields = ModifiableResultFieldList.New();
            Value = fields;
            
            fields.Add(RawPerformanceNew("Value", value));

            if (prefix != SiPrefix.none)
            {
                fields.Add(RawPerformanceNew("Prefix", prefix));
            }

            if (units.Length > 0)
            {
                fields.Add(RawPerformanceNew("Units", units));
            }

            if (significantDigits != 0)
            {
                fields.Add(RawPerformanceNew("SignificantDigits", significantDigits));
            }
        }



        internal void SetValue(long value, int decade, SiPrefix prefix, string units, int significantDigits)
        {
            if (!Enum.IsDefined(typeof(SiPrefix), prefix))
            {
                throw new ArgumentOutOfRangeException("prefix", prefix, ResMgr.EnummerationIsNotValid(prefix.ToString(), "SiPrefix"));
            }
            if (significantDigits < 0 || significantDigits > 99)
            {
                throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
            }

            // Example: SetValue(5, 0, SiPrefix.none, "", 0) stores the long 5 directly, while
            // SetValue(5, 3, SiPrefix.none, "", 0) gives a list with Value = 5 and Decade = 3. In
            // the list case the stored value is not scaled.
            if (decade == 0 && prefix == SiPrefix.none && units.Length == 0 && significantDigits == 0)
            {
                // For efficiency, fold everything into the value.
                Value = value;
                return;
            }


            ModifiableResultFieldList fields = ModifiableResultFieldList.New();
            Value = fields;

            // The order of subfields here is Value, Decade, Prefix, SignificantDigits, Units. This
            // differs from the double overload, where Units comes before SignificantDigits.
            fields.Add(RawPerformanceNew("Value", value));

            if (decade != 0)
            {
                fields.Add(RawPerformanceNew("Decade", decade));
            }

            if (prefix != SiPrefix.none)
            {
                fields.Add(RawPerformanceNew("Prefix", prefix));
            }

            if (significantDigits != 0)
            {
                fields.Add(RawPerformanceNew("SignificantDigits", significantDigits));
            }

            if (units.Length > 0)
            {
                fields.Add(RawPerformanceNew("Units", units));
            }

            return;
        }


        internal void SetValue(long value, IntegerFormats formatChoice, int significantDigits)
        {
            if (!Enum.IsDefined(typeof(IntegerFormats), formatChoice))
            {
                throw new ArgumentOutOfRangeException("formatChoice", formatChoice, ResMgr.EnummerationIsNotValid(formatChoice.ToString(), "IntegerFormats"));
            }
            if (significantDigits < 0 || significantDigits > 99)
            {
                throw new ArgumentOutOfRangeException("significantDigits", significantDigits, ResMgr.SignificantDigitsOutOfRange);
            }

            // With IntegerFormats.None and zero digits, the long is stored bare.
            if (formatChoice == IntegerFormats.None && significantDigits == 0)
            {
                // For efficiency, fold everything into the value.
                Value = value;
                return;
            }


            ModifiableResultFieldList fields = ModifiableResultFieldList.New();
            Value = fields;

            fields.Add(RawPerformanceNew("Value", value));

            if (formatChoice != IntegerFormats.None)
            {
                fields.Add(RawPerformanceNew("IntegerFormat", formatChoice));
            }

            if (significantDigits != 0)
            {
                fields.Add(RawPerformanceNew("SignificantDigits", significantDigits));
            }

            return;
        }

        internal void SetValue(string value, StringFormats formatChoice)
        {
            if (!Enum.IsDefined(typeof(StringFormats), formatChoice))
            {
                throw new ArgumentOutOfRangeException("formatChoice", formatChoice, ResMgr.EnummerationIsNotValid(formatChoice.ToString(), "StringFormats"));
            }

            // Only StringFormats.None is stored bare. Every other format produces a Value and
            // StringFormat pair.
            if (formatChoice == StringFormats.None)
            {
                // For efficiency, fold everything into the value.
                Value = value;
                return;
            }


            ModifiableResultFieldList fields = ModifiableResultFieldList.New();
            Value = fields;

            fields.Add(RawPerformanceNew("Value", value));

            fields.Add(RawPerformanceNew("StringFormat", formatChoice));
        }
        

        internal void SetValue(DateTime value)
        {
            Value = value;
        }

        /// <summary>
        /// The decoration object is read through reflection over its public fields. A Decade field,
        /// if present, must be an int or short in the range -24 to 24. A field named Value makes
        /// the call fail with an exception.
        /// </summary>
        internal void SetValue(object value, Decorations decoration)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            // A null decoration stores the value as it is, with no list.
            if (decoration == null)
            {
                Value = value;
                return;
            }
            ModifiableResultFieldList fields = ModifiableResultFieldList.New();
            Value = fields;

            // Handle the decade
            Type t = decoration.GetType();
            FieldInfo decadeInfo = t.GetField("Decade");
            if (decadeInfo == null)
            {
                fields.AddValue("Value", value);
            }
            else
            {
                int decade = 0;
                // Only int and short are accepted for Decade; any other type fails, to keep the
                // exponent integral and within range.
                if (decadeInfo.FieldType == typeof(int))
                {
                    decade = (int)decadeInfo.GetValue(decoration);
                }
                else if (decadeInfo.FieldType == typeof(short))
                {
                    // field is short [
                    decade = (short)decadeInfo.GetValue(decoration);
                }
                else
                {
                    throw new ArgumentException(ResMgr.DecadeInvalidType, "decoration");
                }

                if (decade < -24 || decade > 24)
                {
                    throw new ArgumentOutOfRangeException("decoration", ResMgr.DecadeIsOutOfRange);
                }
                if (decade == 0)
                {
                    fields.AddValue("Value", value);
                }
                else
                {
                    // A non-zero decade needs a numeric value. Example: value 3 with Decade 2
                    // stores Value = 300.0, and keeps Unscaled = {Value = 3, Decade = 2} so the
                    // original can be recovered.
                    double v = 0;
                    try
                    {
                        v = System.Convert.ToDouble(value);
                    }
                    catch
                    {
                        // The conversion error is replaced with a decoration argument error,
                        // because the failure is caused by combining a decade with a non-numeric
                        // value.
                        throw new ArgumentException(ResMgr.DecadeNotAllowed, "decoration");
                    }
                    v = ScaleValue(v, decade);
                    fields.Add(RawPerformanceNew("Value", v));

                    ModifiableResultFieldList unscaled = ModifiableResultFieldList.New();
                    fields.Add(RawPerformanceNew("Unscaled", unscaled));
                    unscaled.Add(RawPerformanceNew("Value", value));
                    unscaled.Add(RawPerformanceNew("Decade", decade));
                }
            }


            // This loop runs after Value and Unscaled are written, so Value is the first subfield.
            // Because a field named Value throws here, the list may already be partly filled when
            // the exception is raised.
            FieldInfo[] infos = t.GetFields();
            foreach (FieldInfo info in infos)
            {
                string name = info.Name;
                if (name == "Value")
                {
                    throw new ArgumentException(ResMgr.ValueFieldIllegal, "decoration");
                }

                if (name != "Decade")
                {
                    Type fieldType = info.FieldType;
                    // Among array fields, only Hints is used, and only when it is a string[]. Each
                    // hint becomes its own repeated Hint subfield. Other array fields are ignored.
                    if (fieldType.IsArray)
                    {
                        if (name == "Hints")
                        {
                            string[] hints = info.GetValue(decoration) as string[];
                            if (hints != null)
                            {
                                foreach (string hint in hints)
                                {
                                    fields.AddValue("Hint", hint);
                                }
                            }
                        }
                    }
                    else
                    {
                        // This is an ordinary field
                        object fieldValue = info.GetValue(decoration);
                        if (fieldValue != null)
                        {
                            if (fields.Contains(name))
                            {
                                fields[name].Value = fieldValue;
                            }
                            else
                            {
                                fields.AddValue(name, fieldValue);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Method for set the value (Value) and the assignment units
        /// that correspond to that value.
        /// </summary>
        /// <param name="value">assignment value</param>
        /// <param name="units">assignment unit</param>
        internal void SetValue(object value, string units)
        {
            // Units must not be null, because units.Length is read without a check. Empty units
            // store the value bare.
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (units.Length == 0)
            {
                Value = value;
                return;
            }

            ModifiableResultFieldList fields = ModifiableResultFieldList.New();
            Value = fields;

            fields.Add(RawPerformanceNew("Value", value));

            if (units.Length > 0)
            {
                fields.Add(RawPerformanceNew("Units", units));
            }
        }

        
        /// <summary>
        /// This bypasses the Value setter and its null check. A null argument throws when the
        /// parent link is set. The list that was previously held is not reclaimed.
        /// </summary>
        internal void SetValue(ModifiableResultFieldList fields)
        {
            m_value = fields;
            fields.m_parentField = this;
        }
        
        #endregion // public members




        #region protected members

        #region Stucture members

        /// <summary>
        /// Accesses the next result in the list.
        /// </summary>
        public ResultField NextField
        {
            get
            {
                return m_next;
            }
        }

        /// <summary>
        /// Determines if this <see cref="ResultField"/> has any subfields.
        /// </summary>
        public bool HasSubfields
        {
            // Unlike Value, this getter reads the member directly, so it never creates an empty
            // list.
            get
            {
                if (m_value != null)
                {
                    ModifiableResultFieldList fields = m_value as ModifiableResultFieldList;
                    if (fields != null)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Accesses the subfields fields (as a <see cref="ResultFieldList" />). If there are no fields before,
        /// after calling this method there will be subfields (i.e. result will be an empty list).  The result
        /// is a snapshot... once returned, subsequent modifications or reclamations to the parent field will 
        /// affect/invalidate the returned fields.  This simplifies the requirements of clients to have to deal 
        /// with copying of lists.
        /// </summary>
        public ResultFieldList Subfields
        {
            // When there are no subfields, a new pooled empty list is returned, but it is not
            // attached to this field. Changes made to it do not reach this field.
            get
            {
                if (m_value != null)
                {
                    // Verify that is is truely a fields (we do not want to create fields)
                    ModifiableResultFieldList fields = m_value as ModifiableResultFieldList;
                    if (fields != null)
                    {
                        return fields;
                    }
                }
            
                return ModifiableResultFieldList.New();
            }
        }

        /// <summary>
        /// Accesses the first field in the subfield's list (<see cref="Subfields">Subfields.FirstField</see>).
        /// If there are no fields before, after calling this method the value for this field will be a 
        /// subfield object.
        /// </summary>
        public ResultField FirstSubfield
        {
            get
            {
                if (m_value != null)
                {
                    ModifiableResultFieldList fields = m_value as ModifiableResultFieldList;
                    if (fields != null)
                    {
                        return fields.FirstField;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Accesses the last field in the fields.
        /// </summary>
        public ResultField LastSubfield
        {
            get
            {
                if (m_value != null)
                {
                    ModifiableResultFieldList fields = m_value as ModifiableResultFieldList;
                    if (fields != null)
                    {
                        return fields.LastField;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the previous field in the fields this field is contained in (the field
        /// that points to this field).  
        /// </summary>
        public ResultField PreviousField
        {
            // This is a linear walk through the owning list, so it takes time in proportion to the
            // position of this field.
            get
            {
                if (m_owner != null)
                {
                    ResultField previous = null;
                    foreach (ResultField f in m_owner)
                    {
                        if (object.ReferenceEquals(f, this))
                        {
                            return previous;
                        }
                        previous = f;
                    }
                }
                return null;
            }
        }

        #endregion //Structure members

        #region Selection members

        /// <summary>
        /// Selects subfields with matching names.
        /// </summary>
        public ResultFieldList Select (string name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name", ResMgr.ResultFieldNameIsNull);
            }

            if (name.Length == 0)
            {
                throw new ArgumentException(ResMgr.ResultFieldNameIsEmpty, "name");
            }

            // With subfields, the result is a view over the live list, not a copy.
            if (m_value != null)
            {
                ModifiableResultFieldList fields = m_value as ModifiableResultFieldList;
                if (fields != null)
                {
                    return new IdenticalResultFieldList(fields, name);
                }
            }

            // The remaining cases there are no subfields.  So only care about checking for the
            // entry point of this function: Value.
            if (name == "Value" && m_value != null)
            {
                // Without subfields, the bare value is wrapped in a new field named Value, so
                // callers can read Value the same way in both shapes. This field is created with
                // new rather than taken from the pool.
                ResultField f = new ResultField("Value", m_value);
                ModifiableResultFieldList fields = ModifiableResultFieldList.New();
                fields.Add(f);
                return fields;
            }

            // Return empty list
            return ModifiableResultFieldList.New();
        }

        /// <summary>
        /// Selects or excludes subfields with matching names.
        /// </summary>
        public ResultFieldList Select (string name, bool excluded)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name", ResMgr.ResultFieldNameIsNull);
            }

            if (name.Length == 0)
            {
                throw new ArgumentException(ResMgr.ResultFieldNameIsEmpty, "name");
            }

            if (m_value != null)
            {
                ModifiableResultFieldList fields = m_value as ModifiableResultFieldList;
                if (fields != null)
                {
                    return new SelectedResultFieldList(fields, new string[]{name}, excluded);
                }
            }


            // There are no subfields; only the value itself can be selected.
            bool match = (name == "Value");
            // excluded reverses the single match. For example, Select("Units", true) on a bare
            // value returns the Value entry.
            if (m_value != null && ((match && !excluded) || (!match && excluded)))
            {
                ResultField f = new ResultField("Value", m_value);
                ModifiableResultFieldList fields = ModifiableResultFieldList.New();
                fields.Add(f);
                return fields;
            }

            // Return empty list
            return ModifiableResultFieldList.New();
        }

        /// <summary>
        /// Selects any subfield that has a name that matches any name in the input array of names
        /// </summary>
        public ResultFieldList Select (string[] names)
        {
            if (names == null)
            {
                throw new ArgumentNullException("names");
            }

            if (m_value != null)
            {
                ModifiableResultFieldList fields = m_value as ModifiableResultFieldList;
                if (fields != null)
                {
                    return new SelectedResultFieldList(fields, names, false);
                }
            }

            // Nothing to do... we know there are no fields
            
            if (m_value != null && StringArrayContains(names, "Value"))
            {
                ResultField f = new ResultField("Value", m_value);
                ModifiableResultFieldList fields = ModifiableResultFieldList.New();
                fields.Add(f);
                return fields;
            }

            return ModifiableResultFieldList.New();
        }
        
        /// <summary>
        /// Selects or excludes any subfield that has a name that matches any name in the input array
        /// of names.
        /// </summary>
        public ResultFieldList Select (string[] names, bool excluded)
        {
            if (names == null)
            {
                throw new ArgumentNullException("names");
            }

            if (m_value != null)
            {
                ModifiableResultFieldList fields = m_value as ModifiableResultFieldList;
                if (fields != null)
                {
                    return new SelectedResultFieldList(fields, names, excluded);
                }
            }

            // Nothing to do... we know there are no fields
            bool match = StringArrayContains(names, "Value");
            if (m_value != null && ((match && !excluded) || (!match && excluded)))
            {
                ResultField f = new ResultField("Value", m_value);
                ModifiableResultFieldList fields = ModifiableResultFieldList.New();
                fields.Add(f);
                return fields;
            }

            return ModifiableResultFieldList.New();
        }


        private bool StringArrayContains(string[] stringArray, string name)
        {
            foreach(string s in stringArray)
            {
                if (name == s)
                {
                    return true;
                }
            }
            return false;
        }
        
        #endregion  // selection members

        #region misc members

        /// <summary>
        /// Accesses the parent field (if any).
        /// </summary>
        /// <remarks>
        /// This is a convenience property. It returns <see cref="ResultFieldList.ParentField"/> of
        /// the list that holds this field.
        /// </remarks>
        public ResultField ParentField
        {
            get
            {
                // The owner is read into a local once, so it is only read a single time.
                ModifiableResultFieldList o = m_owner;
                if (o == null)
                {
                    return null;
                }
                return o.ParentField;
            }
        }

        internal void SetOwner(ModifiableResultFieldList owner)
        {
            m_owner = owner;
        }

        internal ResultField AddField(string atomizedName)
        {
            if (m_value == null)
            {
                // The reference comparison relies on names being interned. Asking for Value on an
                // empty field returns this field itself, so no subfield is created.
                if (object.ReferenceEquals(atomizedName, "Value"))
                {
                    return this;
                }
                
                // nothing in the value... just create a fields
                SetValue(ModifiableResultFieldList.New());
            }
            else if (!(m_value is ModifiableResultFieldList))
            {
                // fields... convert the value to a field and place it in a fields
                ResultField f = RawPerformanceNew("Value", m_value);
                ModifiableResultFieldList fields = ModifiableResultFieldList.New();
                fields.Add(f);
                SetValue(fields);
            }


            // Now create the new field
            ResultField r = RawPerformanceNew(atomizedName, null);
            ((ModifiableResultFieldList)m_value).Add(r);
            return r;
        }

        #endregion // misc members

        #endregion // protected members

        #region interfaces

        /// <summary>
        ///  Converts the numeric value of this instance to its equivalent string representation using the specified
        ///  format and culture-specific format information.  This method is useful for formatting scale values before
        ///  writing them to a test log or displaying them to an operator.
        /// </summary>
        /// <param name="format">A numeric format string</param>
        /// <param name="formatProvider">An <see cref="IFormatProvider"/> instance that supplies culture-specific formatting information.</param>
        /// <returns></returns>
        string IFormattable.ToString(string format, IFormatProvider formatProvider)
        {
            // A custom formatter in the provider receives the whole field. Without one, the format
            // string is ignored.
            ICustomFormatter f = formatProvider as ICustomFormatter;
            if (f != null)
            {
                return f.Format(format, this, formatProvider);
            }
            return ToString();
        }

        /// <summary>
        /// Determines if the value of this field is a number.
        /// </summary>
        public bool IsNumeric()
        {
            // This uses the Value getter, so an empty field gets a list and returns false.
            return IsNumeric(Value, false);
        }

        /// <summary>
        /// Determines if the value of this field is a number.
        /// </summary>
        public bool IsNumeric(bool includeEnumerations)
        {
            return IsNumeric(Value, includeEnumerations);
        }
        
        /// <summary>
        /// If <see cref="IsNumeric()"/> is <see langword="true"/>, this will return the
        /// value as a double, else this will return double.NaN.
        /// </summary>
        public double ToDouble()
        {
            // For a list, the search goes down through each level's Value subfield. A list without
            // Value gives NaN.
            object val = Value;
            
            // check for value field first
            if (val is ResultFieldList)
            {
                ResultFieldList fields = val as ResultFieldList;
                
                if (fields == null)
                {
                    // Nothing to do with the value
                    return Double.NaN;
                }

                if (!fields.Contains("Value"))
                {
                    // Nothing to do with the value
                    return Double.NaN;
                }
                ResultField valField = fields["Value"];
                if (valField == null)
                {
                    return Double.NaN;
                }
                return valField.ToDouble();
            }

            // not a field/fields
            if (IsNumeric(Value, true))
            {
                // When includeEnumerations is true, bool and enum values also convert. For
                // example, true gives 1.0.
                return System.Convert.ToDouble(Value);
            }
            return Double.NaN;
        }

        /// <summary>
        /// Decimal, bool and enum values count as numbers here, and char does not.
        /// </summary>
        private bool IsNumeric(object obj, bool includeEnumerations)
        {
            if (includeEnumerations)
            {
                if (obj is bool)
                {
                    return true;
                }
                if (obj is Enum)
                {
                    return true;
                }
            }
                
            return obj is Int16 || 
                obj is Int32 || 
                obj is Int64 || 
                obj is SByte || 
                obj is Byte || 
                obj is UInt16 || 
                obj is UInt32 || 
                obj is UInt64 || 
                obj is Decimal || 
                obj is Single || 
                obj is Double;
        }

        /// <summary>
        /// Determines the relative sequence within a sort order of this instance with <see paramref="obj"/>.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CompareTo(object obj)
        {
            // null sorts after any field, because this returns -1.
            if (obj == null)
            {
                return -1;
            }

            try
            {
                if (obj is ResultField)
                {
                    ResultField f = (ResultField) obj;

                    // A field with a null value sorts after one that has a value. This is the same
                    // direction used for a null argument.
                    if (f.m_value == null)
                    {
                        return m_value == null ? 0: -1;
                    }
                    if (m_value == null)
                    {
                        return f.m_value == null ? 0: 1;
                    }

                    if (m_value is ResultFieldList)
                    {
                        ResultFieldList fields = (ResultFieldList)m_value;
                        return fields.CompareTo(f.m_value);
                    }

                    // RHS is a fields, but we have a value.
                    if (f.m_value is ResultFieldList)
                    {
                        ResultFieldList fields = (ResultFieldList)f.m_value;
                        return fields.CompareTo(m_value) * -1;
                    }

                    
                    // The public IsNumeric goes through Value, and that getter can replace a null
                    // value with an empty list on either side.
                    if (IsNumeric(true) && f.IsNumeric(true))
                    {
                        // Numbers of different types are compared as doubles, so for example the
                        // int 3 and the double 3.0 compare equal.
                        return System.Convert.ToDouble(m_value).CompareTo(System.Convert.ToDouble(f.m_value));
                    }

                    IComparable c = m_value as IComparable;
                    if (c != null)
                    {
                        return c.CompareTo(f.m_value);
                    }
                }
                else
                {
                    // RHS is not a field, determine how to compare
                    if (obj is ResultFieldList)
                    {
                        ResultFieldList fields = obj as ResultFieldList;

                        if (m_value is ResultFieldList)
                        {
                            ResultFieldList lhs = m_value as ResultFieldList;
                            return lhs.CompareTo(obj);
                        }

                        return -1 * fields.CompareTo(m_value);
                    }

                    // RHS and LHS are not fields
                    if (m_value is ResultFieldList)
                    {
                        ResultFieldList lhs = m_value as ResultFieldList;
                        return lhs.CompareTo(obj);
                    }

                    if (IsNumeric(m_value, true) && IsNumeric(obj, true))
                    {
                        return System.Convert.ToDouble(m_value).CompareTo(System.Convert.ToDouble(obj));
                    }

                    IComparable c = m_value as IComparable;
                    if (c != null)
                    {
                        return c.CompareTo(obj);
                    }
                }
            }
            catch (Exception)
            {
                // Ignore exceptions and just perform a compare based on strings.
            }


            // Rely on the to strings.
            return (ToString()).CompareTo(obj.ToString());
        }

        /// <summary>
        /// Creates a string representation of the full field hierarchy.
        /// Indentation is used to define the hierarchy.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Reading Value makes a null value an empty list, so in practice the "<null>" branch
            // is never reached.
            if (Value != null)
            {
                return Value.ToString();
            }
            return "<null>";
        }

        /// <summary>
        /// Gets the string representation of the result field or its value.  If the result
        /// field has sub-result fields, this will produce a string that describes the entire
        /// set of fields in long form.
        /// </summary>
        /// <param name="verbose">When <see langword="true"/> the full hierarchy of fields will be described.</param>
        /// <returns></returns>
        public string ToString(bool verbose)
        {
            ResultFieldList fields = this.Value as ResultFieldList;
            if (fields != null)
            {
                return fields.ToString(verbose);
            }

            return this.ToString();
        }

        /// <summary>
        /// Creates a string representation of the full field hierarchy  substituting
        /// the subfield names with field name hints given in decorationFields parameter.
        /// </summary>
        /// <param name="decorationFields">The ResultFieldList that holds the value human readable names</param>
        /// <param name="verbose">When <see langword="true"/> sub-fields will be displayed (one per line) in a list.</param>
        /// <returns></returns>
        public string ToString(ResultFieldList decorationFields, bool verbose)
        {
            // With decorations, a bare value is wrapped in a temporary pooled list so the same
            // formatting path can be used.
            ModifiableResultFieldList fields = this.Value as ModifiableResultFieldList;
            if (fields != null)
            {
                return fields.ToString(decorationFields, verbose);
            }

            if (decorationFields != null)
            {
                fields = ModifiableResultFieldList.New();
                ResultField f = RawPerformanceNew("Value", this.Value);
                fields.Add(f);
                string result = fields.ToString(decorationFields, verbose);

                // Calling the toString has employed the fields temporarily.  We haven't really added this field,
                // just the field that has our value.  In this case, we just want to free up the one field that we allocated
                f.m_value = null;

                // Now return the parent fields back to the pool... this will quickly return the fields to the pool, and
                // will not cause the sub-fields (which we borrowed) to be returned to the pool.
                ModifiableResultFieldList.ReclaimFields(fields);
                return result;
            }

            return this.ToString();
        }

        #endregion

        #region private variables

        #region structure


        // ====================
        // Structure
        // ====================

        // The name of this field.
        internal string m_name;

        // The value of this field.
        internal object m_value;

        // The next field that this field is contained in.
        internal ResultField m_next;

        /// the ResultFieldList that this ResultField belongs to.
        /// It's null if this ResultField is not in a ResultFieldList.
        internal ModifiableResultFieldList m_owner;
        #endregion // structure

        #endregion // private variables

        #region private methods

        /// <summary>
        /// Scales a value by10^decade, where decade is between -24 and +24.
        /// </summary>
        /// <param name="value">Value to be scaled</param>
        /// <param name="decade">decade (-24 .. 24) to scale the value by</param>
        /// <returns>scaled value</returns>
        private double ScaleValue(double value, int decade)
        {		
            // Valid range is [-24, +24]
            if (decade < -24 || decade > 24)
            {
                throw new ArgumentOutOfRangeException("decade", decade, ResMgr.DecadeIsOutOfRange);
            }

            // Example: decade -3 gives a factor of 0.001, so 5 scales to 0.005. The short cast
            // cannot lose data once the range check has passed.
            double factor = System.Math.Pow(10, (short)decade);
            return (value * factor);
        }

        #endregion  // private methods
    }
}
