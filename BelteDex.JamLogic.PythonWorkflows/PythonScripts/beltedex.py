# Module every workflow script imports through the engine's header
# ("from beltedex import *" then "clr.ImportExtensions(Linq)"): it brings in
# Linq for the extension methods and the model enums the sandbox methods take.
import clr
clr.AddReference("System.Core")
clr.AddReference("BelteDex.JamLogic.Model")

from System import Linq
from BelteDex.JamLogic.Model.Constants import *
