using System;
using System.IO;
using System.Management;
using System.Windows.Forms;

public class CustomActions
{
    /*
     *
       En la clase se declaran las variables y las funciones que se utilizarán para realizar la comprobación de los requisitos del sistema. 
       
       Se utilizan las bibliotecas System.IO, System.Management y System.Windows.Forms. 

        Se declaran tres variables estáticas en la clase para almacenar información sobre la CPU del sistema.

        name: almacena el nombre de la CPU.
        cores: almacena la cantidad de núcleos físicos de la CPU.
        clockspeed: almacena la velocidad de reloj máxima de la CPU en MHz.

     *
     * */

    private static string name;
    private static int cores;
    private static int clockspeed;


    /*
     * La función CheckSystemPrerequisites() verifica los requisitos del sistema para determinar si es compatible con la aplicación.

        Primero, obtiene la cantidad de memoria RAM instalada en el sistema utilizando la función GetRamSize().

        Luego, verifica si los requisitos del sistema son suficientes para ejecutar la aplicación. 
        
        En particular, se requiere un mínimo de 4 GB de memoria RAM y un procesador que cumpla con ciertas características.

        Si no se cumplen los requisitos de memoria RAM o procesador, 
        se muestra un mensaje de error al usuario y la función devuelve false para indicar que el sistema no es compatible.

        Si se cumplen los requisitos, 
        se pasa a comprobar el espacio disponible en el disco duro del sistema utilizando la función GetAvailableDiskSpace().
        Se requiere un mínimo de 5 GB de espacio libre en el disco duro.

        Si no hay suficiente espacio disponible en el disco duro, se muestra un mensaje de error al usuario.

        Finalmente, 
        si todos los requisitos del sistema se cumplen, la función devuelve true.

     *
     * */

    public static bool CheckSystemPrerequisites()
    {
        // Any exception from the checks below is reported and the method still returns true, so a
        // failing query does not block installation.
        try
        {
            ulong ramSize = GetRamSize();
            // The threshold is in MB because GetRamSize returns MB.
            if (ramSize < 4096UL)
            {
                MessageBox.Show("This computer does not have enough RAM (4GB required).",
                    "System Requirement", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            if (!IsProcessorCompatible())
            {
                // The name, core and clock values shown come from the last processor
                // IsProcessorCompatible examined. They are null or zero if no processor was
                // returned.
                MessageBox.Show(string.Format(
                    "This computer does not meet the processor requirement. Name={0}, Core={1}, ClockSpeed={2}.", name,
                    cores, clockspeed), "System Requirement", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            ulong availableDiskSpace = GetAvailableDiskSpace();
            // 5 × 1024³ = 5,368,709,120 bytes, matching the byte units of GetAvailableDiskSpace.
            ulong requireDiskSpace = 5UL * 1024 * 1024 * 1024;
            // Low disk space only warns; the method still returns true.
            if (availableDiskSpace < requireDiskSpace)
            {
                MessageBox.Show("This computer does not have enough available disk space (5GB required).",
                    "System Requirement", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }


            return true;
        }
        catch (Exception ex)
        {
            MessageBox.Show("An error occurred while checking system requirements: " + ex.Message,
                "System Requirement", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return true;
        }
    }


    /*
     * 
        Función para comprobar los requisitos del sistema:
        
        Existen tres funciones estáticas privadas que se utilizan para comprobar los requisitos del sistema: GetRamSize(), GetAvailableDiskSpace() y IsProcessorCompatible().

        Función GetRamSize()
        
        Esta función recorre la lista de módulos de memoria instalados en la computadora utilizando la clase ManagementObjectSearcher y la clase Win32_PhysicalMemory, 
        sumando su capacidad.

        La función devuelve la suma de la capacidad de memoria en bytes, dividida entre 1048576 (1024^2) para convertir el resultado a megabytes (MB).

    * */

    private static ulong GetRamSize()
    {
        ulong memorySize = 0;

        SelectQuery wmiQuery = new SelectQuery("Win32_PhysicalMemory");
        using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiQuery))
        {
            using (ManagementObjectCollection wmiObjectCollection = searcher.Get())
            {
                foreach (ManagementObject wmiObject in wmiObjectCollection)
                {
                    // The cast unboxes the WMI value directly, so it works only while Capacity
                    // arrives boxed as UInt64.
                    memorySize = memorySize + (UInt64)wmiObject["Capacity"];
                }
            }
        }

        // Integer division truncates to whole MB, e.g. two 2 GB modules give 4294967296 / 1048576
        // = 4096. With no modules the result is 0, which fails the RAM check.
        return memorySize / (1024 * 1024);
    }


    /*
     * 

        Función GetAvailableDiskSpace() :
         Esta función calcula la cantidad de espacio disponible en el disco duro del sistema. 
        
         Utiliza la clase DriveInfo para obtener información sobre las unidades de disco en el sistema y devuelve el espacio libre de la unidad C.
     */

    private static ulong GetAvailableDiskSpace()
    {
        ulong availableSpace = 0;

        // check drive C
        foreach (DriveInfo drive in DriveInfo.GetDrives())
        {
            // Only an exact, case-sensitive "C:\" match counts. If C: is absent or not ready, the
            // result stays 0 and the low-space warning appears.
            if (drive.IsReady && drive.Name == "C:\\")
            {
                availableSpace = (ulong)drive.AvailableFreeSpace;
            }

        }

        return availableSpace;
    }

    /*
    
        Función IsProcessorCompatible() :
        Esta función verifica si el procesador en el sistema cumple con los requisitos mínimos de la aplicación. 
        Utiliza la clase ManagementObjectSearcher para obtener información sobre los procesadores del sistema y verifica si la velocidad de reloj es de al menos 700MHz y si tiene 2 o más núcleos.

        Todas estas funciones se usan para comprobar los requisitos mínimos del sistema antes de instalar la aplicación, 
        y si no se cumplen, se muestran mensajes de error para que el usuario pueda tomar acciones correctivas.

     */
    private static bool IsProcessorCompatible()
    {
        SelectQuery wmiQuery = new SelectQuery("Win32_Processor");
        using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(wmiQuery))
        {
            using (ManagementObjectCollection wmiObjectCollection = searcher.Get())
            {
                foreach (ManagementObject wmiObject in wmiObjectCollection)
                {
                    // These statics are overwritten for each processor, so after a failed search
                    // they hold the last one's values for the error message.
                    name = wmiObject["Name"].ToString();
                    cores = Convert.ToInt32(wmiObject["NumberOfCores"]);
                    clockspeed = Convert.ToInt32(wmiObject["MaxClockSpeed"]);

                    // Check for passing criteria
                    if ((cores >= 2) && (clockspeed >= 700))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

}
