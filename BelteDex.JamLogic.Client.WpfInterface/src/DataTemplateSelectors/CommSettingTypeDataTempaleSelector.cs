/*
 * Chooses the editor template for a communication setting from its CommunicationType. The
 * network-style links share NetworkDataTemplate, Input gets InputDataTemplate, and Uri, Internet
 * and ConfigFile share UriDataTemplate. MqttIp gets EmptyDataTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Model.Constants;

namespace BelteDex.JamLogic.Client.WpfInterface.DataTemplateSelectors;

public class CommSettingTypeDataTempaleSelector : DataTemplateSelector
{
    public DataTemplate NetworkDataTemplate { get; set; }
    public DataTemplate InputDataTemplate { get; set; }
    public DataTemplate UriDataTemplate { get; set; }
    public DataTemplate EmptyDataTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        // An item that is not a CommunicationType is treated as Null, which matches no named arm.
        var result = (item is CommunicationType type ? type : CommunicationType.Null) switch
        {
            CommunicationType.Network => NetworkDataTemplate,
            CommunicationType.Udp => NetworkDataTemplate,
            CommunicationType.NtcIp => NetworkDataTemplate,
            CommunicationType.CalAmpTcpIp => NetworkDataTemplate,
            CommunicationType.SerialInterfaceRs485stdBuss => NetworkDataTemplate,
            CommunicationType.Input => InputDataTemplate,
            CommunicationType.Uri => UriDataTemplate,
            CommunicationType.Internet => UriDataTemplate,
            CommunicationType.ConfigFile => UriDataTemplate,
            CommunicationType.MqttIp => EmptyDataTemplate,
            _ => null
        };

        // Any null result, whether from an unlisted type or an unset template property, falls back
        // to NetworkDataTemplate.
        return result ?? NetworkDataTemplate;
    }
}
