function LEVEL_Update(dt)
	if not started then started = true print("LEVEL_Update is called") end
end
function LEVEL_ReadVoltage(id) return 3.3 end
function LEVEL_SetPulse(id, state) end
function LEVEL_ReadDebug(id) return { { name = "ADD0", value = "0000001F", access = REGACCESS_READWRITE } } end
function LEVEL_WriteDebug(id, register, value) end
function LEVEL_WriteSerial(id, char) API_EmitSerial(id, char) end
function LEVEL_WidgetEvent(name, event) API_WidgetSet("Screen", "value", name .. " " .. event) end
function LEVEL_TimerCallback(name) end
