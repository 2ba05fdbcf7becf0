using System;
using System.Data;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.InstrumentIO;
using Ag = Agilent.TMFramework;

using Agilent.TMFramework.Sequencing.Design;


namespace Agilent.TMFramework.Sequencing
{
	/// <summary>
	/// Summary description for SequenceItemRuntime.
	/// </summary>
	public class SequenceItemRuntime:SequenceItem
	{
		/// <summary>
		/// Root runtime passed to every accessor this item builds, so references resolve against
		/// the whole sequence.
		/// </summary>
		private SequenceRuntime   m_runtimeRoot;
		private SequenceItemDefinition m_definition;
		private ReferenceValueAccessor m_hostAccessor = null;
		/// <summary>
		/// Rebuilt on every assemble by BuildMethodBinding; UserRun assumes it is non-null, so
		/// assemble must succeed before run.
		/// </summary>
		private SequenceItemRuntime.MethodCallBinding m_methodBinding;

		// This inner class is used to save information about the binding between the method defined in the sequence
		// and the reflection MethodInfo structure for that method. 
		public class MethodCallBinding
		{
			SequenceRuntime              m_runtimeRoot;
			SequenceItemRuntime          m_itemRuntime;
			ReferenceValueAccessor       m_returnAccessor;
			/// <summary>
			/// Indexed in step with the item's Properties list: entry i is the member on the host
			/// object that property i writes to.
			/// </summary>
			ReferenceValueAccessor[]     m_overrideAccessors;
			/// <summary>
			/// Same indexing as m_overrideAccessors; an entry stays null when the property is a
			/// literal rather than a reference.
			/// </summary>
			ReferenceValueAccessor[]     m_overrideValueAccessors;
				
			MethodInfo                   m_method = null;
			ConstructorInfo              m_constructor = null;
			object[]                     m_params = null;
			/// <summary>
			/// Same length as m_params; a null entry means the argument is a literal held directly
			/// in m_params.
			/// </summary>
			ReferenceValueAccessor[]     m_paramValueAccessors;
			
			public MethodCallBinding()
			{
			}

			public SequenceRuntime RuntimeRoot
			{
				get { return m_runtimeRoot;}
				set { m_runtimeRoot = value;}
			}

			public SequenceItemRuntime ItemRuntime
			{
				get { return m_itemRuntime;}
				set { m_itemRuntime = value;}
			}

			public MethodInfo Method
			{
				get { return m_method; }
				// Setting a method resets the argument array to the declared defaults, so it must
				// come before BindParameters, which then replaces it.
				set
				{
					 m_method = value;
					if (m_method != null)
					{
						ParameterInfo[] parms = m_method.GetParameters();
						m_params = new object[parms.Length];
						foreach ( ParameterInfo parm in parms )
						{
							// DefaultValue is DBNull.Value for parameters without a default, so
							// unbound slots do not hold null.
							m_params[ parm.Position ] = parm.DefaultValue;
						}
					}
					else
						m_params = null;
				}
			}

			public ConstructorInfo Constructor
			{
				get { return m_constructor; }
				// Mirrors Method; whichever of Method and Constructor is set last owns m_params.
				set
				{
					m_constructor = value;
					if (m_constructor != null)
					{
						ParameterInfo[] parms = m_constructor.GetParameters();
						m_params = new object[parms.Length];
						foreach ( ParameterInfo parm in parms )
						{
							m_params[ parm.Position ] = parm.DefaultValue;
						}
					}
					else
						m_params = null;
				}
			}

			public object[] Params
			{
				get { return m_params; }
				set { m_params = value; }
			}

			//create the ReferenceValueAccessor used to provide quick access to
			//the method call return value, if one is defined.
			public void BindParameters(ParameterInfo[] parameters,
									   NamedValueList parameterDefs,
									   bool hasReturnValue)
			{
				int paramDefCount = 0;

				if ( hasReturnValue == true)
				{
					//process the return value parameter
					if ( parameterDefs == null || parameterDefs.Count == 0)
					{						
						throw new ArgumentException(Ag.Sequencing.Design.SR.GetString("CallReturnParameterExpected"));
					}

					NamedValue destParameter = parameterDefs[0];

					if ( destParameter.Kind != TextKind.Reference )
					{
						//the return value must be defined as a reference
						throw new ArgumentException( Ag.Sequencing.Design.SR.GetString( "ValueMustBeReference", destParameter.Name));
					}

					// The destination reference is resolved once here so each run only reads or
					// writes through the accessor.
					m_returnAccessor = new ReferenceValueAccessor( m_runtimeRoot, (NamedDefinition) destParameter, destParameter.Text);

					// An untyped definition takes the referenced value's type so later type checks
					// have something to compare.
					if ( destParameter.TypeId == null || destParameter.TypeId.Length == 0)
					{
						destParameter.TypeId = m_returnAccessor.ReferenceTypeId;
					}

					paramDefCount = 1;
				}//end if ( hasReturnValue == true)
	
				int methodParameterDefCount = 0;
				if (parameterDefs != null)
				{
					methodParameterDefCount = parameterDefs.Count;
				}

				// The count check runs before any accessor is built, so a mismatch leaves no
				// partial argument binding.
				if ( parameters.Length != (methodParameterDefCount - paramDefCount))
				{
					int neededCount = methodParameterDefCount - paramDefCount;
					throw new ArgumentException( Ag.Sequencing.Design.SR.GetString( "CallParameterCountWrong", parameters.Length, neededCount ));
				}

				// With no parameters m_paramValueAccessors stays null, which the copy methods
				// treat as nothing to copy.
				if ( parameters.Length == 0 )
				{
					return;//nothing more to do if there are no parameters.
				}

				// This replaces the default-filled array from the Method or Constructor setter, so
				// literal slots hold definition values and reference slots stay null until copied
				// in.
				m_params = new object[ parameters.Length ];
				m_paramValueAccessors = new ReferenceValueAccessor[ parameters.Length ];

				//Now process the parameters that are actually used as input/output parameters
				for ( int index = paramDefCount; index < methodParameterDefCount; index++)
				{
					NamedValue parameterDef = parameterDefs[index];
					// Argument position is the definition index minus the return-value offset.
					ParameterInfo parmInfo = parameters[index - paramDefCount];

					try
					{
						if ( parameterDef.Kind == TextKind.Reference ) // The parameter is external to this sequence item
						{
							m_paramValueAccessors[index - paramDefCount] = new ReferenceValueAccessor( m_runtimeRoot, (NamedDefinition) parameterDef, parameterDef.Text);
							if ( parameterDef.TypeId == null || parameterDef.TypeId.Length == 0)
							{
								parameterDef.TypeId = m_paramValueAccessors[index - paramDefCount].ReferenceTypeId;
							}

						}
						else
						{
							//The parameter is defined in the item runtime itself.
							m_params[ index - paramDefCount ] = parameterDef.GetValue();
						}
					}
					catch ( Exception e )
					{
						// Clearing the method makes a half-bound call unusable before the error is
						// passed up.
						m_method = null;
						throw e;
					}							
				}//end for index loop

			}//end BindParameters


			/// <summary> 
			/// Build the argument overrides accessors (used when method arguments are defined in the call itself).
			/// </summary>
			 ///<param name="overrides">List of arguments containing any named descriptions of values in method arguments.</param>              
			/// <returns>none</returns>
			/// <exception cref="ArgumentException">Invalid or missing override.</exception>
			///             
			public void BindOverrides( string hostObjectName, NamedValueList overrides)
			{
				m_overrideAccessors = new ReferenceValueAccessor[ overrides.Count ];
				m_overrideValueAccessors = new ReferenceValueAccessor[ overrides.Count ];

				for ( int index = 0; index < overrides.Count; index ++)
				{
					NamedValue valueDef = overrides[ index ];
					if ( hostObjectName != null && hostObjectName.Length > 0 )
					{
						// With a host name, the property is looked up on the named reference
						// object instead of on this item.
						NamedDefinition refHostObject = m_runtimeRoot.Definition.Builder.FindReferenceHostObjectDefinition( valueDef, hostObjectName );
						if (refHostObject == null )
						{
							throw new ArgumentException( Ag.Sequencing.Design.SR.GetString( "HostObjectNotFound", hostObjectName ));
						}

						m_overrideAccessors[ index ] = new ReferenceValueAccessor( m_runtimeRoot, refHostObject, valueDef.Name );
					}
					else
					{
						//the host object is sequence item itself.
						m_overrideAccessors[ index ] = new ReferenceValueAccessor( ItemRuntime, valueDef.Name );
					}

					if ( valueDef.Kind == TextKind.Reference )
					{
						m_overrideValueAccessors[ index ] = new ReferenceValueAccessor( m_runtimeRoot, (NamedDefinition) valueDef, valueDef.Text);
						if ( valueDef.TypeId == null || valueDef.TypeId.Length == 0)
						{
							valueDef.TypeId = m_overrideValueAccessors[index].ReferenceTypeId;
						}
					}
				}
			}//end BindOverrides

			/// <summary> 
			/// Copy the property values defined in the sequence item into the overridden members
			/// of the host object.
			/// </summary>
			/// <returns>none</returns>
			///
			public void CopyInPropertyValues()
			{
				// Property i is paired with accessor i, so Properties must not change between
				// BindOverrides and this copy; a changed count can index past the arrays.
				if ( ItemRuntime == null ||
					ItemRuntime.Definition == null ||
					ItemRuntime.Definition.Properties == null ||
					m_overrideAccessors == null)
				{
					return;
				}

				NamedValueList propertyOverrides = ItemRuntime.Definition.Properties;

				for (int index = 0; index < propertyOverrides.Count; index++)
				{
					NamedValue valueDef = propertyOverrides[ index ];
					ReferenceValueAccessor  overrideAccessor = m_overrideAccessors[ index ];

                    if (valueDef.Kind == TextKind.Reference)
                    {
                        ReferenceValueAccessor  valueAccessor = m_overrideValueAccessors[ index ];
                        // A null source accessor means there is no bound source, so the target
                        // member is left as it was.
                        if ( valueAccessor != null )
                        {
                            overrideAccessor.SetReferenceValue(valueAccessor.GetReferenceValue());
                        }
                    }
                    else
                    {
                        // Literal properties are written again on every run, which undoes any
                        // change the call made to the member.
                        overrideAccessor.SetReferenceValue(valueDef.GetValue());
                    }
				}

			}//end CopyInPropertyValues

			/// <summary> 
			/// Copy back the out and in-out property references of the sequence item.
			/// </summary>
			/// <returns>none</returns>
			/// 
			public void CopyOutPropertyValues()
			{
				// The public form copies back only Out and InOut references; literals are not
				// written back.
				CopyOutPropertyValues(true, false,false);
			}

			internal void CopyOutPropertyValues(bool copyReferences, bool copyOutLiterals, bool copyInOutLiterals)
			{
				if ( ItemRuntime == null ||
					ItemRuntime.Definition == null ||
					ItemRuntime.Definition.Properties == null ||
					m_overrideAccessors == null)
				{
					return;  // nothing to do.
				}

				NamedValueList propertyOverrides = ItemRuntime.Definition.Properties;

				for (int index = 0; index < propertyOverrides.Count; index++)
				{
					NamedValue valueDef = propertyOverrides[ index ];
					ReferenceValueAccessor  overrideAccessor = m_overrideAccessors[ index ];

					// Only Out and InOut references are written back; In references are never
					// changed by a run.
					if (copyReferences &&
                        valueDef.Kind == TextKind.Reference )
					{
						//we must copy back references...
						if ( valueDef.Direction == ReferenceDirection.Out ||
							 valueDef.Direction == ReferenceDirection.InOut)
						{
							ReferenceValueAccessor  valueAccessor = m_overrideValueAccessors[ index ];
							if ( valueAccessor == null)
							{
								//this occurs when the method definition contains a host object name and a method name,
								//so the persistable parameters are null.
								continue;
							}
							valueAccessor.SetReferenceValue(overrideAccessor.GetReferenceValue());
						}
					}

					// Literals are written back only when the caller asks for it, through the
					// internal overload.
					if (valueDef.Kind == TextKind.StringLiteral)
					{
						//we must copy back value if it is literal and out or in-out 
						if (valueDef.Direction == ReferenceDirection.Out  && copyOutLiterals == true ||
							valueDef.Direction == ReferenceDirection.InOut  && copyInOutLiterals == true )
						{
							//this handles the case where we may assign a string to a value
							//that is not natively typed as a string. This could be the case for a number of options
							//which take numeric or boolean values.
							object destValue = overrideAccessor.GetReferenceValue();

							if (destValue != null)
							{
								//make sure the conversion is valid by verifying that the destination value converter can to and from a string...
								Type convertType = destValue.GetType();
								TypeConverter converter = TypeDescriptor.GetConverter( convertType );

								// Writing back needs a converter that goes both ways, so the
								// literal text can be read again on the next run.
								if (converter.CanConvertFrom(typeof(string)) && converter.CanConvertTo(typeof(string)))
								{
									//the destination value's type converter supports conversion to and from string, so lets assume
									//that writing the value to the literal will work correctly...
									valueDef.SetValue(destValue);
								}
							}
						}
					}
				}
			}//end CopyOutPropertyValues


			/// <summary> 
			/// Get the value of the specified parameter.
			/// </summary>
			/// <returns>the parameter value</returns>
			public object GetParameterValue(int index)
			{
				// Returns null for any index outside the bound arguments and also when the call
				// has no parameters.
				if ( m_params == null ||  index < 0 || index >= m_params.Length  || m_paramValueAccessors == null)
				{
					return null;
				}

				ReferenceValueAccessor paramAccessor = m_paramValueAccessors[ index ];
				if ( paramAccessor == null)
				{
					return m_params[ index ];
				}
				else
				{
					return paramAccessor.GetReferenceValue();
				}
			}//end GetParameterValue

			/// <summary> 
			/// Set the specified parameter, normally used in an event handler to get 
			/// details of the event back into the framework.
			/// </summary>
			/// <returns>none</returns>
			public void SetParamValue(int index, object value)
			{
				// Out-of-range indexes and parameterless calls are ignored without error.
				if ( m_params == null || index < 0 || index >= m_params.Length  || m_paramValueAccessors == null)
				{
					return;
				}

				ReferenceValueAccessor paramAccessor = m_paramValueAccessors[ index ];
				if ( paramAccessor == null)
				{
					m_params[ index ] = value;
				}
				else
				{
					paramAccessor.SetReferenceValue( value);
				}
			}//end SetParamValue

			/// <summary> 
			/// Copy the referenced values into the parameters of the bound method.
			/// </summary>
			/// <returns>none</returns>
			///
			public void CopyInParameterReferences()
			{
				// Must run just before Invoke so reference arguments show current values; literal
				// slots are kept.
				if ( m_paramValueAccessors == null || m_params == null )
				{
					return;
				}

				for (int index = 0; index < m_params.Length; index++)
				{
					ReferenceValueAccessor accessor = m_paramValueAccessors[ index ];

					if ( accessor != null)
					{
						m_params[index] = accessor.GetReferenceValue();
					}
				}
			}//end CopyInParameterReferences

			/// <summary> 
			/// Copy the parameters of the bound method back to the referenced values.
			/// </summary>
			/// <returns>none</returns>
			/// 
			public void CopyOutParameterReferences()
			{
				// Copies every reference argument back, not only out parameters, so reflection's
				// updates to by-ref slots reach their targets.
				if ( m_paramValueAccessors == null || m_params == null)
				{
					return;
				}

				for (int index = 0; index < m_params.Length; index++)
				{
					ReferenceValueAccessor accessor = m_paramValueAccessors[ index ];

					if ( accessor != null )
					{
						accessor.SetReferenceValue( m_params[index] );
					}
				}
			}//end CopyOutParameterReferences

			/// <summary> 
			/// Used to copy the result out to the return value.
			/// </summary>
			///
			public object ReturnDestination
			{  
				// With no return destination, reads give null and writes are dropped.
				get 
				{ 
					if (m_returnAccessor == null)
					{
						return null;
					}
					else
					{
						return m_returnAccessor.GetReferenceValue();
					}

				}
            
				set 
				{
					if ( m_returnAccessor == null )
					{
						return;
					}
					m_returnAccessor.SetReferenceValue(value); 
				}
			}

		}//end inner class definition MethodCallBinding

		public SequenceItemRuntime()
		{
		}

		public SequenceRuntime RuntimeRoot
		{
			get { return m_runtimeRoot;}
			set { m_runtimeRoot = value;}
		}

		public SequenceItemDefinition Definition
		{
			get { return m_definition; }
			// AssemblyNeeded is set first so any definition change, null included, forces a
			// rebuild before the next run.
			set
			{
				//call base class property first
				AssemblyNeeded = true;

				//if we already had a definition then detach our events 
				//from it...
				if ( m_definition != null )
				{
                    // The handler is removed from the old definition so a replaced definition no
                    // longer marks this item dirty.
                    m_definition.DefinitionChanged -= new DefinitionChangeEventHandler( DefinitionChangedEventHandler );
				}

				m_definition = value;

				//hook into the new definitions change event...
				if ( m_definition != null ) 
				{
                    m_definition.DefinitionChanged += new DefinitionChangeEventHandler( DefinitionChangedEventHandler );
			
					//copy the enabled and break states from the definition
					m_enabled = m_definition.Enabled;
					BreakEnabled = m_definition.BreakEnabled;
				}
			}//end set definition
		}

		protected MethodCallBinding MethodBinding 
		{ 
			get { return m_methodBinding; } 
		}

		/// <summary>
		/// Any definition change forces reassembly, since bindings built from the old definition
		/// may no longer match.
		/// </summary>
		private void DefinitionChangedEventHandler(object sender, DefinitionChangeEventArgs e)
		{
            AssemblyNeeded = true;

			m_enabled = m_definition.Enabled;
			BreakEnabled = m_definition.BreakEnabled;
		}//end DefinitionChanged

		protected override bool UserAssemble()
		{
			if (m_runtimeRoot == null || m_definition == null )
			{
				return false;
			}

			// The host and run object are cleared first so an item without a host object ends up
			// with no run object from an earlier assemble.
			m_hostAccessor = null;
			SetRunObject(null);

			if (m_definition.HostObject != null && m_definition.HostObject.Length > 0 )
			{
				// Flow-control items are looked up among the runtime's flow controls, not through
				// a value reference.
				if ( m_definition.MethodCall != null && m_definition.MethodCall.InterfaceId == typeof( Ag.Sequencing.ISequenceControl ).FullName )
				{
					NamedDefinition refHost= null;

					if (m_definition.Builder != null )
					{
						refHost = m_definition.Builder.FindReferenceDefinition( m_definition , m_definition.HostObject );
					}

					if ( refHost == null )
					{
						throw new ArgumentException( Ag.Sequencing.Design.SR.GetString( "HostObjectNotFound", m_definition.HostObject ));
					}
					SetRunObject( m_runtimeRoot.FlowControls[refHost.FullName]);
				}
				else
				{
					m_hostAccessor = new ReferenceValueAccessor( m_runtimeRoot, (NamedDefinition) m_definition, m_definition.HostObject );
					// The run object is read once here for binding; UserRun reads the host again
					// before each method call.
					SetRunObject( m_hostAccessor.GetReferenceValue() );
				}
			}

            base.UserAssemble();
			// Binding happens after the run object is set, because method lookup uses the run
			// object's type.
			return BuildMethodBinding(m_definition.MethodCall,  m_definition.HostObject);

		}

		protected override void UserRun()
		{
			//copy  data values in to parameter collection
			m_methodBinding.CopyInPropertyValues();

			object returnValue = null;

			if ( m_methodBinding.Constructor != null )
			{
				//this is a constructor, so create the return object by invoking it.
				m_methodBinding.CopyInParameterReferences();
				returnValue = m_methodBinding.Constructor.Invoke(m_methodBinding.Params);
				m_methodBinding.CopyOutParameterReferences();
			}
			else if (RunObject != null && RunObject is TmExecutable && m_methodBinding.Method == null)
			{
				if ( RunObject is SequenceExecutable)
				{
					((SequenceExecutable) (RunObject)).StepRequested = this.StepRequested;
				}
				// The step request is handed to the child sequence and then cleared here so it is
				// acted on only once.
				StepRequested = StepKind.None;
				((TmExecutable) (RunObject)).Run();
			}
			else if ( m_methodBinding.Method != null )
			{
				//this is a method, so invoke it,
				if ( m_hostAccessor != null )
				{
					// The host reference may now point to a different object than at assemble
					// time; the call goes to the current one.
					object currentHostObject = m_hostAccessor.GetReferenceValue();
					if ( currentHostObject != RunObject )
					{
						SetRunObject( currentHostObject);
					}
				}
				
				m_methodBinding.CopyInParameterReferences();
				returnValue = m_methodBinding.Method.Invoke( RunObject, m_methodBinding.Params);
				m_methodBinding.CopyOutParameterReferences();
			}
            else
            {
                // With nothing to invoke, the return destination and out properties are left
                // alone.
                return;
            }
			// A null return, including from void methods, is still written to the destination when
			// one is bound.
			m_methodBinding.ReturnDestination = returnValue;

			m_methodBinding.CopyOutPropertyValues();

		}//end UserRun

		protected override void TmExecutableStateChanged(object sender, TmExecutableStateChangeEventArgs e)
		{
			// Executables that finish later report it here, so out properties are copied back when
			// they complete, not when Run returns.
			if ( e.State == TmExecutableState.RunComplete )
			{
				m_methodBinding.CopyOutPropertyValues();
			}

			//call the base class's method...
			base.TmExecutableStateChanged(sender, e);
		}


        /// <summary>
        /// Resolves either an instance method on the run object, a static method, or a constructor
        /// of the type named by InterfaceId; every failure throws ArgumentException.
        /// </summary>
        private bool BuildMethodBinding(MethodCallDefinition methodCall, string hostObjectName)
        {
            //the methodInfo may have an interfaceId of null, but in this case the RunObject must be
            //a TmExecutable.
            m_methodBinding = new SequenceItemRuntime.MethodCallBinding();
            m_methodBinding.RuntimeRoot = m_runtimeRoot;
            m_methodBinding.ItemRuntime = this;

            if (m_definition.Properties != null)
            {
                m_methodBinding.BindOverrides(hostObjectName, m_definition.Properties);
            }

            if (methodCall != null)
            {
                Type typeWithMethod = null;
                //We will compare the object managed
                //by the host object reference to the definition.  

                Type[] parmTypes = ParameterTypes(methodCall);


                if (RunObject != null)
                {
                    if (RunObject is TmExecutable)
                    {
                        if (methodCall.InterfaceId == typeof(ITmExecutable).FullName ||
                           methodCall.InterfaceId == typeof(ISequenceControl).FullName)
                        {
                            // Run on an executable is handled directly by UserRun, so no method or
                            // parameters are bound.
                            if (methodCall.MethodName == "Run")
                            {
                                return true; //do nothing
                            }
                        }
                    }

                    typeWithMethod = RunObject.GetType();

                    // When the runtime type name differs, the lookup uses the named base class, or
                    // else the interface of that name on the object.
                    if (typeWithMethod.FullName != methodCall.InterfaceId)
                    {
                        //if the type of the RunObject is a subclass of the type implied by the interface Id, but
                        //does not include the method being called, then we want
                        //use the interface implied by the methodCall.InterfaceId to resolve the
                        //method for the call.
                        Type interfaceType = SequenceDefinition.GetType(methodCall.InterfaceId);
                        if (interfaceType != null && typeWithMethod.IsSubclassOf(interfaceType))
                        {
                            typeWithMethod = interfaceType;
                        }
                        else
                            typeWithMethod = RunObject.GetType().GetInterface(methodCall.InterfaceId);
                    }

                    if (typeWithMethod != null)
                    {
                        m_methodBinding.Method = MethodCallDefinition.GetMethodInfo(typeWithMethod, methodCall.MethodName, parmTypes);
                    }
                }
                else //No run object assigned to the item...
                {
                    bool hasHostObject = ((m_definition.HostObject != null) && (m_definition.HostObject != String.Empty));

                    typeWithMethod = SequenceDefinition.GetType(methodCall.InterfaceId);

                    if (typeWithMethod == null)
                    {
                        if (hasHostObject == true)
                        {
                            throw new ArgumentException(Ag.Sequencing.Design.SR.GetString("HostObjectNotFound", m_definition.HostObject));
                        }
                        else
                        {
                            //The method cannot be found in the RunObject so it must be static, compare to the type that implements
                            //the interface.
                            throw new ArgumentException(Ag.Sequencing.Design.SR.GetString("InterfaceIdTypeCreationError", methodCall.InterfaceId));
                        }
                    }


                    m_methodBinding.Method = MethodCallDefinition.GetMethodInfo(typeWithMethod, methodCall.MethodName, parmTypes);
                    if (m_methodBinding.Method != null)
                    {
                        // With no run object there is no instance to call on, so only static
                        // methods can be bound.
                        if (m_methodBinding.Method.IsStatic == false)
                        {
                            //we must have a host object if the method is not marked static
                            if (hasHostObject == true)
                            {
                                throw new ArgumentException(Ag.Sequencing.Design.SR.GetString("HostObjectNotFound", m_definition.HostObject));
                            }
                            else
                            {
                                throw new ArgumentException(Ag.Sequencing.Design.SR.GetString("MethodNotStatic", methodCall.MethodName, methodCall.InterfaceId));
                            }
                        }
                    }
                    else
                    {
                        //if there is a return value defined then we assume that the item
                        //is a constructor...
                        if (MethodCallDefinition.HasReturnValue(methodCall) == false)
                        {
                            throw new ArgumentException(Ag.Sequencing.Design.SR.GetString("MethodNotFoundOnInterface", methodCall.MethodName, methodCall.InterfaceId));
                        }

                        //see if we can find a constructor
                        ConstructorInfo constructor = typeWithMethod.GetConstructor(parmTypes);
                        if (constructor == null)
                        {
                            if (hasHostObject == true)
                            {
                                throw new ArgumentException(Ag.Sequencing.Design.SR.GetString("HostObjectNotFound", m_definition.HostObject));
                            }
                            else
                            {
                                throw new ArgumentException(Ag.Sequencing.Design.SR.GetString("MethodNotFoundOnInterface", methodCall.MethodName, methodCall.InterfaceId));
                            }
                        }

                        m_methodBinding.Constructor = constructor;

                    }
                }

                if (typeWithMethod == null)
                {
                    throw new ArgumentException(Ag.Sequencing.Design.SR.GetString("InterfaceNotFoundOnObject", methodCall.InterfaceId, m_definition.HostObject));
                }
                else if (m_methodBinding.Method == null && m_methodBinding.Constructor == null)
                {
                    throw new ArgumentException(Ag.Sequencing.Design.SR.GetString("MethodNotFoundOnInterfaceOfObject", methodCall.MethodName, methodCall.InterfaceId, m_definition.HostObject));
                }

                ParameterInfo[] parms;
                if (m_methodBinding.Method != null)
                {
                    parms = m_methodBinding.Method.GetParameters();
                }
                else
                {
                    parms = m_methodBinding.Constructor.GetParameters();
                }

                m_methodBinding.BindParameters(parms,
                                                methodCall.Parameters,
                                                MethodCallDefinition.HasReturnValue(methodCall));
            }

            return true;
        }


		private Type[] ParameterTypes( MethodCallDefinition methodCall)
		{
			if ( methodCall == null || methodCall.Parameters == null )
			{
				return new Type[0];
			}

			int paramOffset = 0;
			if ( MethodCallDefinition.HasReturnValue(methodCall) )
			{
				paramOffset = 1;
			}


			// Argument definitions only: with a return value, three definitions give two types.
			Type[] types = new Type [methodCall.Parameters.Count - paramOffset ];
			if ( methodCall.Parameters.Count > 0 )
			{
				for (int index = paramOffset; index < methodCall.Parameters.Count; index++)
				{
					NamedValue paramDef = methodCall.Parameters[index];

					Type paramType = SequenceDefinition.GetType( paramDef.TypeId );

                    //if we could not cache the type, then we must attempt to cache the item.
                    //This occurs when dynamic types (e.g. objects managed by references)
                    //are passed as parameters.
                    if (paramType == null)
                    {
                        object val = null;
                        if (paramDef.Kind == TextKind.Reference)
                        {
                            ReferenceValueAccessor accessor = new ReferenceValueAccessor(m_runtimeRoot, (NamedDefinition) paramDef, paramDef.Text);
                            val = accessor.GetReferenceValue();
                        }
                        else
                        {
                            val = paramDef.GetValue();
                        }
                        if (val != null)
                        {
                            paramType = val.GetType();
                            paramDef.TypeId = paramType.FullName;
                        }
                        else
                        {
                            //Cannot deduce type, must default to string,
                            paramType = typeof(String);
                        }
                    }

					types[index-paramOffset] = paramType;
				}
			}
			return types;
		}

		private bool AssignmentCompatible( Type destType, Type sourceType)
		{
            return true;
        }

		protected object GetValue( string name, ElementValue valueDef, Type valueType, bool isOut )
		{
			object returnValue = null;
			if ( valueDef.Kind == TextKind.Reference )
			{
				try
				{
                    ReferenceValueAccessor accessor = new ReferenceValueAccessor(m_runtimeRoot, (NamedDefinition) valueDef, valueDef.Text);
					returnValue = accessor.GetReferenceValue();
					if ( isOut == true)
					{
						// returnValue.GetType() throws on a null reference value; the catch below
						// turns that into ReferenceInvalidValue.
						if ( !AssignmentCompatible(  returnValue.GetType(), valueType  ))
						{
							throw new ArgumentException( Ag.Sequencing.Design.SR.GetString( "AssignmentConversionError", valueType.FullName,returnValue.GetType().FullName));
						}
					}
					else
					{
						if (!AssignmentCompatible( valueType, returnValue.GetType()))
						{
							throw new ArgumentException( Ag.Sequencing.Design.SR.GetString( "AssignmentConversionError", name, returnValue.GetType().FullName, valueType.FullName));
						}
					}

					if ( returnValue != null )
					{
						if ( valueDef.TypeId == null || valueDef.TypeId.Length == 0)
						{
							valueDef.TypeId = returnValue.GetType().FullName;
						}
					}

					return returnValue;  //value has been annotated with the data type, so it can
					//be used for type checking in variables that have their typeid unspecifed.
				}
				catch( Exception e)
				{
					throw new ArgumentException(Ag.Sequencing.Design.SR.GetString("ReferenceInvalidValue", valueDef.Text, name), e );
				}
			}
			else
			{
				// Out values need a place to write to, so literals are rejected.
				if ( isOut == true) //MethodCallDefinitions, by protocol, must use a reference as output value.
				{
					throw new ArgumentException( Ag.Sequencing.Design.SR.GetString( "ValueMustBeReference", name ));
				}
				returnValue = valueDef.GetValue( );

                //Now make sure that the value can be validly assigned to the value, especially important
                //for string that where the ref text is not a string literal, but actually a text string that
                //can be converted to the desired type.
                if ( returnValue != null && valueType != null)
                {
                    // Literal values must already be of the parameter type; no conversion is tried
                    // here.
                    if (valueType.IsAssignableFrom( returnValue.GetType()) == false)
                    {
                        throw new ArgumentException(Ag.Sequencing.Design.SR.GetString("ValueInvalidForType", valueDef.Text, name, valueType.FullName));
                    }
                }
				return returnValue;
			}
		} //end GetValue


		/// <summary> 
		/// Return a value for a method parameters
		/// </summary>
		/// <returns>object that can be assigned to the return value.</returns>
		/// <exception cref="ArgumentException">Invalid or missing value</exception>
		/// 
		private object GetParameterValue( ParameterInfo parm, NamedValue parameterDef)
		{
			object returnValue = null;
			try
			{
				// Return-value and out parameters are read as outputs, so they must be references.
				returnValue = this.GetValue( parm.Name, parameterDef, parm.ParameterType, (parm.IsOut || parm.IsRetval) );

			}
			catch(Exception e)
			{
				throw new ArgumentException(Ag.Sequencing.Design.SR.GetString("ParameterValueInaccessible", parameterDef.Name, m_definition.MethodCall.MethodName), e );
			}

			return returnValue;
		}//end GetParameterValue
	}
}
