/*
 * Calls the Lua and message-box exports directly under Host.Drive and checks each return value
 * together with the titles of any boxes they raised. The Lua cases expect the first result of a
 * chunk on success. On a script error they expect a single box, plus 0 or an empty string.
 */
using System.Collections.Generic;
using Xunit;

namespace FlashbackDLL.Tests
{
    public class ExportTests
    {
        [Fact]
        public void NLuaCallDoubleReturnsTheFirstResult()
        {
            double result = 0;
            List<string> boxes = Host.Drive(() => result = NLuaCallDoubleClass.NLuaCallDouble("return 1 + 2.5"));
            Assert.Equal(3.5, result);
            Assert.Empty(boxes);
        }

        [Fact]
        public void NLuaCallDoubleShowsALuaErrorAndReturnsZero()
        {
            double result = -1;
            // "return +" does not parse, so the expected box title is the NLua exception type.
            List<string> boxes = Host.Drive(() => result = NLuaCallDoubleClass.NLuaCallDouble("return +"));
            Assert.Equal(0, result);
            Assert.Equal(new[] { "NLua.Exceptions.LuaScriptException" }, boxes);
        }

        [Fact]
        public void NLuaCallStringReturnsTheFirstResult()
        {
            string result = null;
            Host.Drive(() => result = NLuaCallStringClass.NLuaCallString("return 'a' .. 'b'"));
            Assert.Equal("ab", result);
        }

        [Fact]
        public void NLuaCallStringShowsALuaErrorAndReturnsEmpty()
        {
            string result = null;
            List<string> boxes = Host.Drive(() => result = NLuaCallStringClass.NLuaCallString("error('boom')"));
            Assert.Equal("", result);
            Assert.Single(boxes);
        }

        [Fact]
        public void ErrorMessageShowsTheBoxAndReturnsOk()
        {
            double result = 0;
            // The second argument is expected as the box title; Drive clicks the box's first
            // button, and the export still returns 1.
            List<string> boxes = Host.Drive(() => result = ErrorMessageClass.ErrorMessage("Disk full", "Save"));
            Assert.Equal(1, result);
            Assert.Equal(new[] { "Save" }, boxes);
        }

        [Fact]
        public void MaximizeReturnsOneWithoutAnErrorBox()
        {
            double result = 0;
            List<string> boxes = Host.Drive(() => result = MaximizeClass.Maximize());
            Assert.Equal(1, result);
            Assert.Empty(boxes);
        }
    }
}
