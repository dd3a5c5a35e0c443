/*
 * Plain data classes listing optional device information parameters, grouped by container Id, with
 * each parameter identified by Uid.
 */
using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay.ContainersVer2
{
    public class DeviceInformationOptionalParameters
    {
        
        public List<DeviceInformationOptionalContainer> Containers { get; set; }
    }


    public class DeviceInformationOptionalContainer
    {
        public int Id { get; set; }

        public List<DeviceInformationParameter> DeviceInformationParameters { get; set; }
        
    }

    public class DeviceInformationParameter
    {
        public int Uid { get; set; }
    }



}
