using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using Agilent.TMFramework.ComponentModel;
using Agilent.TMFramework.ComponentModel.LimitCheckers;
using Agilent.TMFramework.ResultsManagement;
using Agilent.TMFramework.Sequencing;
using Agilent.TMFramework.Sequencing.Design;
using Xunit;

namespace Tests.P021
{
    [Collection("Results")]
    public class SequenceDesignTests : IDisposable
    {
        // The host gives the definitions their type resolution; it is not licensed, so its own
        // Load/Save/Create/Run refuse, and the tests that run start behind that check.
        readonly SequenceHost m_host = new SequenceHost();
        readonly ResultsTableListener m_records = new ResultsTableListener();
        readonly DataTable m_measurements;

        public SequenceDesignTests()
        {
            m_records.CaptureRecordKind = "Measurement";
            m_measurements = m_records.GetDataTable((ResultsTableRecordMatch[])null);
            Results.SetCurrentField("/");
            Results.Listeners.Add(m_records);
        }
        public void Dispose() { Results.Listeners.Remove(m_records); m_host.Dispose(); }

        string Judgments()
        {
            List<string> judgments = new List<string>();
            foreach (DataRow row in m_measurements.Rows) judgments.Add(Convert.ToString(row["Limits.Judgment"]));
            return string.Join(",", judgments);
        }

        static SequenceDefinition NewDefinition()
        {
            SequenceDefinition def = new SequenceDefinition();
            def.Name = "Measure";
            def.TypeId = typeof(Sequence).FullName;
            def.Builder.Property.Add("App", typeof(SequenceApplication).FullName, null, Access.Private);
            def.Builder.Property.Add("Value", typeof(double).FullName, 2.0, Access.Public);
            def.Builder.Property.Add("Measured", typeof(double).FullName, 0.0, Access.Public);
            def.Builder.Property.Add("Big", typeof(bool).FullName, true, Access.Public);
            return def;
        }

        // Measured = Math.Sqrt(Value)
        static void AddSquareRoot(SequenceDefinition def)
        {
            SequenceItemDefinitionBuilder b = def.Builder.SequenceItem;
            MethodCallDefinition call = b.CreateMethodCallDefinition(typeof(Math).FullName, typeof(Math).GetMethod("Sqrt"), typeof(double));
            SequenceItemDefinition item = b.CreateSequenceItem("SquareRoot", string.Empty, call, null);
            item.TypeId = typeof(SequenceItemRuntime).FullName;
            b.AddSequenceItem("Main", "Items", item);
            call.Parameters[0].SetReference(def, "Measured", ReferenceDirection.Out);
            call.Parameters[1].SetReference(def, "Value", ReferenceDirection.In);
        }

        // lower <= Value <= upper
        static LimitCheckItemDefinition AddLimitCheck(SequenceDefinition def, string flow, string list, double lower, double upper)
        {
            SequenceItemDefinitionBuilder b = def.Builder.SequenceItem;
            LimitCheckItemDefinition check = (LimitCheckItemDefinition)b.CreateDerivedSequenceItem(typeof(LimitCheckItemDefinition), "Check", string.Empty, null,
                b.BuildDefaultOverrides(typeof(TwoSidedLimitChecker).FullName));
            b.AddSequenceItem(flow, list, check);
            ((NamedValue)check.Properties.Find("MeasuredValue")).SetReference(def, "Value", ReferenceDirection.In);
            ((NamedValue)check.Properties.Find("LowerLimit")).SetValue(lower);
            ((NamedValue)check.Properties.Find("UpperLimit")).SetValue(upper);
            ((NamedValue)check.Properties.Find("ComparisonType")).SetValue(TwoSidedComparisonType.MinMaxInclusive);
            return check;
        }

        // A flow control item with its inline flow, as the designer's Editor inserts it; the
        // flow's overrides are given as name/value pairs, a string value being a reference.
        static FlowControlDefinition AddFlow(SequenceDefinition def, string name, Type flowType, params object[] overrides)
        {
            SequenceItemDefinitionBuilder b = def.Builder.SequenceItem;
            SequenceItemDefinition item = b.CreateDerivedSequenceItem(typeof(FlowControlItemDefinition), name, string.Empty,
                b.CreateMethodCallDefinition(typeof(ISequenceControl).FullName, typeof(ITmExecutable).GetMethod("Run"), null), null);
            item.TypeId = typeof(FlowControlItemRuntime).FullName;
            item.Properties = b.BuildDefaultOverrides(flowType.FullName);
            for (int i = 0; i < overrides.Length; i += 2)
            {
                NamedValue value = (NamedValue)item.Properties.Find((string)overrides[i]);
                if (overrides[i + 1] is string) value.SetReference(def, (string)overrides[i + 1], ReferenceDirection.In);
                else value.SetValue(overrides[i + 1]);
            }
            b.AddSequenceItem("Main", "Items", item);
            FlowControlDefinition flow = def.Builder.FlowControl.Create(item.FullName, flowType.FullName, FlowControlUse.Inline);
            def.Builder.FlowControl.AddInline(item, flow);
            return flow;
        }

        // Value = Value * 2
        static void AddDoubling(SequenceDefinition def, string flow, string list)
        {
            SequenceItemDefinitionBuilder b = def.Builder.SequenceItem;
            SequenceItemDefinition assign = b.CreateDerivedSequenceItem(typeof(AssignExpressionItemDefinition), "Double", string.Empty, null,
                b.BuildDefaultOverrides(typeof(AssignExpressionItemRuntime).FullName));
            b.AddSequenceItem(flow, list, assign);
            ((NamedValue)assign.Properties.Find("Result")).SetReference(def, "Value", ReferenceDirection.Out);
            ((NamedValue)assign.Properties.Find("Expression")).SetValue("Value * 2");
        }

        static SequenceDefinition RoundTrip(SequenceDefinition def, string file)
        {
            SequenceSerializer writer = new SequenceSerializer(new FileStream(file, FileMode.Create));
            TmComponentDefinition saved = new TmComponentDefinition();
            saved.Item = def;
            saved.GetObjectData(writer, new StreamingContext(StreamingContextStates.All));
            writer.Flush();
            writer.Close();
            SequenceSerializer reader = new SequenceSerializer(file);
            TmComponentDefinition loaded = new TmComponentDefinition();
            loaded.SetObjectData(reader, new StreamingContext(StreamingContextStates.All));
            reader.Close();
            return (SequenceDefinition)loaded.Item;
        }

        // Sets the licence check's result for this run only (the licence itself stays in force).
        static void Licensed(Action run)
        {
            FieldInfo isValid = typeof(SequenceHost).GetField("s_isValid", BindingFlags.NonPublic | BindingFlags.Static);
            object was = isValid.GetValue(null);
            isValid.SetValue(null, true);
            try { run(); }
            finally { isValid.SetValue(null, was); }
        }

        // A property's value, which the runtime copies back to the definition after a run.
        static double Read(SequenceDefinition def, string name)
        {
            return Convert.ToDouble(def.Builder.Property.Find(name).CurrentValue.GetValue());
        }

        [Fact]
        public void UnlicensedHostRefusesToLoadCreateAndRun()
        {
            Assert.False(SequenceHost.IsValid());
            Assert.False(m_host.CreateDefinition("Measure", "me", "", new string[0], ""));
            Assert.False(m_host.LoadDefinition("Measure.tsd"));
            m_host.RunSequenceRuntime(null);
            Assert.False(m_host.IsSequenceRuntimeRunning());
        }

        // The host runs the shipped Measure.tsd as a host program does: Measured = Sqrt(Value), a
        // limit check on Measured, then an if/then that doubles Value, reached only when the check passes.
        [Theory]
        [InlineData(1.5, Outcome.Fail, 2.0, "Fail")]
        [InlineData(1.4, Outcome.Pass, 4.0, "Pass")]
        public void HostRunsTheShippedSequence(double lowerLimit, Outcome outcome, double value, string judgment)
        {
            Licensed(() =>
            {
                Assert.True(m_host.LoadDefinition(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Measure.tsd")));
                ((NamedValue)m_host.Definition.Builder.SequenceItem.Find("Main", "Items", "CheckRoot").Properties.Find("LowerLimit")).SetValue(lowerLimit);
                m_host.RunSequenceRuntime(null);
                // The run thread copies the properties back before the runtime cleans up.
                for (int i = 0; i < 500 && m_host.SequenceRuntimeState != TmExecutableState.Cleanedup; i++) Thread.Sleep(10);
                Assert.Equal(TmExecutableState.Cleanedup, m_host.SequenceRuntimeState);
            });
            Assert.Equal(outcome, m_host.SequenceRuntimeOutcome);
            Assert.Equal(Math.Sqrt(2.0), Read(m_host.Definition, "Measured"), 12);
            Assert.Equal(value, Read(m_host.Definition, "Value"));
            Assert.Equal(judgment, Judgments());
        }

        [Fact]
        public void DefinitionSavesLoadsAndValidatesAsItWas()
        {
            SequenceDefinition def = NewDefinition();
            AddSquareRoot(def);
            AddLimitCheck(def, "Main", "Items", 1.0, 3.0);
            string file = Path.Combine(Path.GetTempPath(), "p021-roundtrip.tsd");
            SequenceDefinition loaded = RoundTrip(def, file);
            Assert.Contains("tm:TMComponent", File.ReadAllText(file));
            Assert.Equal("Measure", loaded.Name);
            Assert.Equal(2.0, loaded.Builder.Property.Find("Value").CurrentValue.GetValue());
            Assert.NotNull(loaded.Builder.SequenceItem.Find("Main", "Items", "SquareRoot"));
            LimitCheckItemDefinition check = (LimitCheckItemDefinition)loaded.Builder.SequenceItem.Find("Main", "Items", "Check");
            Assert.Equal(TwoSidedComparisonType.MinMaxInclusive, ((NamedValue)check.Properties.Find("ComparisonType")).GetValue());
            Assert.Null(loaded.Validate());
            File.Delete(file);
        }

        [Fact]
        public void ValidationListsAMeasuredValueThatIsNotAReference()
        {
            SequenceDefinition def = NewDefinition();
            LimitCheckItemDefinition check = AddLimitCheck(def, "Main", "Items", 1.0, 3.0);
            ((NamedValue)check.Properties.Find("MeasuredValue")).SetValue("12");
            ProblemList problems = def.Validate();
            Assert.NotNull(problems);
            Assert.Contains("12", problems.ToString());
        }

        [Fact]
        public void LoopRunsItsItemsOncePerValue()
        {
            SequenceDefinition def = NewDefinition();
            string flow = AddFlow(def, "Loop", typeof(ForLoopFlowControl), "ValueStart", 1.0, "ValueStop", 3.0).Name;
            AddDoubling(def, flow, "Items");
            AddLimitCheck(def, flow, "Items", 0.0, 10.0);
            SequenceRuntime runtime = new SequenceRuntime();
            runtime.Definition = def;
            Licensed(runtime.Run);
            Assert.Equal(16.0, Read(def, "Value"));
            Assert.Equal(Outcome.Fail, runtime.Outcome);
            Assert.Equal(2, runtime.PassingItems);
            Assert.Equal("Pass,Pass,Fail", Judgments());
        }

        // An edit made after the definition was given to the runtime is assembled by the run.
        [Fact]
        public void RunAssemblesADefinitionEditedAfterItWasSet()
        {
            SequenceDefinition def = NewDefinition();
            AddSquareRoot(def);
            SequenceRuntime runtime = new SequenceRuntime();
            runtime.Definition = def;
            AddLimitCheck(def, "Main", "Items", 1.0, 3.0);
            Licensed(runtime.Run);
            Assert.Equal(Outcome.Pass, runtime.Outcome);
            Assert.Equal("Pass", Judgments());
        }

        [Fact]
        public void AssignedStringLiteralKeepsItsBraces()
        {
            SequenceDefinition def = NewDefinition();
            def.Builder.Property.Add("Label", typeof(string).FullName, "", Access.Public);
            SequenceItemDefinitionBuilder b = def.Builder.SequenceItem;
            SequenceItemDefinition assign = b.CreateDerivedSequenceItem(typeof(AssignExpressionItemDefinition), "Name", string.Empty, null,
                b.BuildDefaultOverrides(typeof(AssignExpressionItemRuntime).FullName));
            b.AddSequenceItem("Main", "Items", assign);
            ((NamedValue)assign.Properties.Find("Result")).SetReference(def, "Label", ReferenceDirection.Out);
            ((NamedValue)assign.Properties.Find("Expression")).SetValue("\"Run {1}\"");
            SequenceRuntime runtime = new SequenceRuntime();
            runtime.Definition = def;
            Licensed(runtime.Run);
            Assert.Equal("Run {1}", def.Builder.Property.Find("Label").CurrentValue.GetValue());
        }

        [Fact]
        public void UndoAndRedoOfAnEditRestoreTheValue()
        {
            SequenceDefinition def = NewDefinition();
            LimitCheckItemDefinition check = AddLimitCheck(def, "Main", "Items", 1.0, 3.0);
            NamedValue upper = (NamedValue)check.Properties.Find("UpperLimit");
            upper.SetValue(5.0);
            def.UndoActionManager.Undo();
            Assert.Equal(3.0, Convert.ToDouble(upper.GetValue()));
            def.UndoActionManager.Redo();
            Assert.Equal(5.0, Convert.ToDouble(upper.GetValue()));
        }

        [Fact]
        public void DefaultEditorClearsItsSelection()
        {
            using (DefaultEditor editor = new DefaultEditor())
            {
                editor.SelectedObject = NewDefinition().Builder.Property.Find("Value");
                editor.SelectedObject = null;
                Assert.Null(editor.SelectedObject);
            }
        }

        // The property grid's converter for a value of type object: "4" is no text the type
        // itself reads, so it is taken as a literal, and the grid is handed back the value.
        [Fact]
        public void GridConverterTakesALiteralForAnObjectValue()
        {
            SequenceDefinition def = NewDefinition();
            def.Builder.Property.Add("Any", typeof(object).FullName, null, Access.Public);
            PropertyDefinition any = def.Builder.Property.Find("Any");
            PropertyDescriptor defaultValue = TypeDescriptor.GetProperties(any)["DefaultValue"];
            object converted = new ElementConverter(typeof(ElementValue)).ConvertFrom(new GridContext(any, defaultValue), null, "4");
            Assert.Same(any.DefaultValue, converted);
            Assert.Equal((byte)4, any.DefaultValue.GetValue());
        }

        class GridContext : ITypeDescriptorContext
        {
            public GridContext(object instance, PropertyDescriptor property) { Instance = instance; PropertyDescriptor = property; }
            public object Instance { get; private set; }
            public PropertyDescriptor PropertyDescriptor { get; private set; }
            public IContainer Container { get { return null; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            public object GetService(Type serviceType) { return null; }
        }

        // Clearing the file of an external sequence, as its editor or an undo does, leaves it unset.
        [Fact]
        public void ExternalSequenceFileNameCanBeCleared()
        {
            ExternalSequenceDefinition external = new ExternalSequenceDefinition();
            external.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Measure.tsd");
            Assert.Equal("Measure", external.ExternalDefinition.Name);
            external.FileName = string.Empty;
            Assert.Null(external.ExternalDefinition);
        }

        public static string Label(string text = null) { return text; }

        // A step can call a method whose optional parameter defaults to null.
        [Fact]
        public void CallOfAMethodWithANullDefaultIsCreated()
        {
            MethodCallDefinition call = NewDefinition().Builder.SequenceItem.CreateMethodCallDefinition(GetType().FullName, GetType().GetMethod("Label"), typeof(string));
            Assert.Equal("text", call.Parameters[1].Name);
        }

        // An expression of an empty string literal, as an assign step that clears a text uses.
        [Fact]
        public void ExpressionReadsAnEmptyString()
        {
            Assert.Equal("", new SequenceExpression("\"\"").Evaluate(new object[0]));
        }

        // A DirectIO command with an escaped brace sends the brace as written.
        [Fact]
        public void CommandWithAnEscapedBraceSendsTheBrace()
        {
            string[] names;
            string format = FormatParser.ConvertEnhancedFormat("DATA \\{1,2} {volts}", out names);
            Assert.Equal("DATA {1,2} 5", string.Format(format, 5));
        }
    }
}
