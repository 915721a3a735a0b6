/*
 * Checks how PipeConvert turns a reply of name:value pairs split by '|' into an object: unknown
 * names are skipped, colons after the first stay in the value, an empty value gives null, and
 * dates are parsed.
 */
using System;
using MelnoVio.ViewModels;
using MelnoVio.Views;
using Xunit;

namespace MelnoVio.Tests
{
    public class PipeConvertTests
    {
        [Fact]
        public void ReplyFormatRules()
        {
            var kerdos = PipeConvert.Deserialize<MainPage.Kerdos>("mDate:12/12/2026 20:30|Ticket:-|Unknown:x|Gift:Ποδήλατο");
            Assert.Equal("12/12/2026 20:30", kerdos.mDate);
            Assert.Equal("-", kerdos.Ticket);
            Assert.Equal("Ποδήλατο", kerdos.Gift);

            var user = PipeConvert.Deserialize<User>("Name:Άννα|Code:|Expire:2027-01-31");
            Assert.Null(user.Code);
            Assert.Equal(new DateTime(2027, 1, 31), user.Expire);
            Assert.Equal("6900000001", PipeConvert.Deserialize<User>("Phone:6900000001").Phone);
        }
    }
}
