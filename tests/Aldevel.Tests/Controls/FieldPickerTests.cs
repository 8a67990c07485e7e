/*
 * Drives a FieldPickerField through Sheer messages. The edit message opens the field picker dialog
 * with the current value in its URL. Resuming the client page with a result stores that result as
 * the value, and the clear message empties it.
 */
using System.Linq;
using Aldevel.Framework.Utils;
using Aldevel.UI.Controls.Controls;
using Sitecore.Web.UI.Sheer;
using Xunit;

namespace Aldevel.Tests.Controls
{
    public class FieldPickerTests
    {
        [Fact]
        public void FieldPickerField_EditAndClearMessages_PickTheFieldThroughItsDialog()
        {
            var page = new ClientPage();
            Sitecore.Context.ClientPage = page;
            // The message's id parameter below carries this same ID.
            var field = new FieldPickerField(new SitecoreContextWrapper(), new SheerResponseWrapper()) { ID = "field" };
            field.SetValue("title");

            var edit = new Message("control:editfield");
            edit["id"] = "field";
            field.HandleMessage(edit);

            string url = page.ClientResponse.Commands.Last().Attributes["url"];
            Assert.StartsWith("control:Aldevel.UI.Controls.CustomFields.FieldPickerDialog", url);
            Assert.Contains("value=title", url);
            // Resume feeds author back as the dialog's result, as if the user had picked it.
            page.Resume("author");
            Assert.Equal("author", field.GetValue());

            var clear = new Message("control:clearfield");
            clear["id"] = "field";
            field.HandleMessage(clear);
            Assert.Equal("", field.GetValue());
        }
    }
}
