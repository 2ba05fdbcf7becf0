/*
 * Exercises the identifier helpers on sample names. The tests expect a name to be rejected when it
 * is a keyword in any of C#, VB or MC++. A namespace must be made of valid dot-separated parts.
 * Unique names get the lowest free number appended, and when two bases are given, both get the
 * same number.
 */
using System;
using System.Collections.Specialized;
using Agilent.TMFramework.InternalUtils.CodeGen;
using Xunit;

namespace Tests.P015
{
    public class CodeDomUtilsTests
    {
        [Fact]
        public void IdentifiersMustBeValidInEveryLanguage()
        {
            Assert.True(CodeDomUtils.IsValidIdentifier("Voltage_1"));
            Assert.False(CodeDomUtils.IsValidIdentifier("1Voltage"));
            Assert.False(CodeDomUtils.IsValidIdentifier("class"));      // C#
            Assert.False(CodeDomUtils.IsValidIdentifier("Dim"));        // VB
            Assert.False(CodeDomUtils.IsValidIdentifier("static_cast")); // MC++
            Assert.True(CodeDomUtils.IsValidNamespaceIdentifier("Vendor.Drivers"));
            // An empty part between two dots makes the whole namespace invalid.
            Assert.False(CodeDomUtils.IsValidNamespaceIdentifier("Vendor..Drivers"));
        }

        [Fact]
        public void UniqueNamesAppendTheFirstFreeNumber()
        {
            StringDictionary existing = new StringDictionary();
            existing.Add("Range", null);
            existing.Add("Range1", null);
            // Range and Range1 are taken, so the count goes on to 2. Level is free, so it comes
            // back with no suffix.
            Assert.Equal("Range2", CodeDomUtils.CreateUniqueIdentifier("Range", existing));
            Assert.Equal("Level", CodeDomUtils.CreateUniqueIdentifier("Level", existing));

            // With m_type taken, 1 is the first number for which neither m_value1 nor m_type1
            // exists, and the first base's result is returned.
            existing.Add("m_type", null);
            // Both names get the same number, so neither clashes.
            Assert.Equal("m_value1", CodeDomUtils.CreateUniqueIdentifiers("m_value", "m_type", existing));
            // Equal bases can never be made distinct and an empty base is no identifier, so both
            // calls raise ArgumentException.
            Assert.Throws<ArgumentException>(() => CodeDomUtils.CreateUniqueIdentifiers("a", "a", existing));
            Assert.Throws<ArgumentException>(() => CodeDomUtils.CreateUniqueIdentifier("", existing));
        }
    }
}
