using System;
using JalmeZo.Web.DocumentDiscussion.Models.DocumentDiscussion;
using Xunit;

namespace JalmeZo.Web.DocumentDiscussion.Tests
{
    /// <summary>
    /// The chat poll of the discussion view sends back the time of the last message it has seen
    /// (file time ticks as text); GetChatData loads only the messages after it.
    /// </summary>
    public class ChatRequestInfoTests
    {
        [Fact]
        public void PollMarker_IsReadAsTheFileTimeTheServerSentBack()
        {
            var last = new DateTime(2021, 3, 4, 10, 20, 30);
            var request = new ChatRequestInfo { DocumentOID = "00000004779AB636B76A45C481635B3F4111891E", LastMessageDateTime = last.ToFileTime().ToString() };

            Assert.Equal(last, request.LastMessageDateTimeInDateTime);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        [InlineData("  ")]
        public void FirstPoll_WithoutMarker_AsksForAllMessages(string marker)
        {
            Assert.Equal(DateTime.MinValue, new ChatRequestInfo { LastMessageDateTime = marker }.LastMessageDateTimeInDateTime);
        }
    }
}
