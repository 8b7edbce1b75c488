-- QuikLuaConnector: the server half of the connector. Load this script in QUIK
-- ("Сервисы" -> "Lua скрипты"); the QuikLuaConnector library (QLuaAPI) connects to it.
--
-- Port P (requests): one JSON object per line, UTF-8.
--   request:  {"id": n, "cmd": "RunScript" | "Subscribe" | "UnSubscribe", "data": {...}}
--   response: {"id": n, "status": "Success" | "Error", "data": <value or null>, "error": "text"}
-- Port P+1 (callbacks): {"cmd": "OnQuote", "data": {...}} for each forwarded QUIK callback.
--
-- RunScript sends the first value the code returns: nil goes out as null, a table with keys
-- 1..n as a JSON array, an empty table as [].
--
-- Needs luasocket and dkjson next to the terminal (require "socket", require "dkjson").

local socket = require("socket")
local json = require("dkjson")

-- Версия скрипта: должна совпадать с версией сборки QuikLuaConnector.dll (ServiceFunctions.getScriptVersion)
SCRIPT_VERSION = "1.0.0.0"

-- Settings: the host and the request port P (callbacks go to P+1). The port can be given by
-- the global QuikLuaConnectorPort or the environment variable of the same name.
local HOST = "localhost"
local PORT = tonumber(QuikLuaConnectorPort) or tonumber(os.getenv("QuikLuaConnectorPort")) or 5000

local running = true

-- Connections: {sock, inbuf, out (lines to send), pos (next byte of out[1])}
local req_server, cb_server
local req_conn, cb_conn

-- Callback lines queued by QUIK's callbacks and sent by main(). One writer (the callbacks) and
-- one reader (main), so each side only moves its own index.
local cb_queue = { first = 1, last = 0 }

-- Subscriptions, keyed by "CLASS|SEC"
local quote_subs = {}   -- OnQuote forwarding (Subscribe_Level_II_Quotes)
local param_subs = {}   -- OnParam forwarding (Subscribe func=OnParam)
local price_subs = {}   -- PriceStat: OnParam forwarding with LAST (SubscribeOnPrice)
local callback_params = {}  -- parameter names each OnParam callback carries

local function sub_key(class_code, sec_code)
    return class_code .. "|" .. sec_code
end

-- Marks a table as a JSON object, so that an empty one goes out as {} and not [].
local function as_object(t)
    return setmetatable(t, { __jsontype = "object" })
end

------------------------------------------------------------------------------------------------
-- Connections

local function new_conn(sock)
    sock:settimeout(0)
    return { sock = sock, inbuf = "", out = {}, pos = 1 }
end

local function close_conn(conn)
    if conn then conn.sock:close() end
    return nil
end

-- Sends what is pending without blocking. Returns false when the peer is gone.
local function flush(conn)
    while #conn.out > 0 do
        local data = conn.out[1]
        local last, err, partial = conn.sock:send(data, conn.pos)
        if last then
            table.remove(conn.out, 1)
            conn.pos = 1
        elseif err == "timeout" then
            conn.pos = partial + 1
            return true
        else
            return false
        end
    end
    return true
end

-- Reads the complete lines that have arrived. Returns the lines and whether the peer closed.
local function read_lines(conn)
    local lines = {}
    while true do
        local line, err, partial = conn.sock:receive("*l")
        if line then
            lines[#lines + 1] = conn.inbuf .. line
            conn.inbuf = ""
        else
            if partial and #partial > 0 then conn.inbuf = conn.inbuf .. partial end
            return lines, err ~= "timeout"
        end
    end
end

------------------------------------------------------------------------------------------------
-- Callbacks to the client

local function push_callback(name, data)
    local ok, line = pcall(json.encode, { cmd = name, data = as_object(data or {}) }, { keyorder = { "cmd", "data" } })
    if not ok or not line then return end
    local last = cb_queue.last + 1
    cb_queue[last] = line .. "\n"
    cb_queue.last = last
end

-- Moves queued callbacks to the callback connection (or drops them when nobody listens).
local function drain_callbacks()
    while cb_queue.first <= cb_queue.last do
        local first = cb_queue.first
        if cb_conn then table.insert(cb_conn.out, cb_queue[first]) end
        cb_queue[first] = nil
        cb_queue.first = first + 1
    end
end

-- Value of a parameter as the string QUIK gives (getParamEx param_value)
local function param_value(class_code, sec_code, name)
    local p = getParamEx(class_code, sec_code, name)
    if p then return p.param_value end
    return nil
end

------------------------------------------------------------------------------------------------
-- Parameter subscriptions

-- Orders from the server the parameters OnParam sends for one instrument.
local function request_params(class_code, sec_code)
    local ok = ParamRequest(class_code, sec_code, "LAST")
    for _, name in ipairs(callback_params) do
        ParamRequest(class_code, sec_code, name)
    end
    return ok
end

local function cancel_params(class_code, sec_code)
    CancelParamRequest(class_code, sec_code, "LAST")
    for _, name in ipairs(callback_params) do
        CancelParamRequest(class_code, sec_code, name)
    end
end

-- Подписка на PriceStat (изменение цены инструмента через колбэк OnParam)
function SubscribeOnPrice(class_code, sec_code)
    if not request_params(class_code, sec_code) then return false end
    price_subs[sub_key(class_code, sec_code)] = { class_code = class_code, sec_code = sec_code }
    return true
end

function UnSubscribeOnPrice(class_code, sec_code)
    local key = sub_key(class_code, sec_code)
    if not price_subs[key] then return false end
    price_subs[key] = nil
    if not param_subs[key] then cancel_params(class_code, sec_code) end
    return true
end

function IsSubscribedOnPrice(class_code, sec_code)
    return price_subs[sub_key(class_code, sec_code)] ~= nil
end

-- Array of {class_code, sec_code}
function GetSubscriptionsOnPrice()
    local list = {}
    for _, codes in pairs(price_subs) do
        list[#list + 1] = { class_code = codes.class_code, sec_code = codes.sec_code }
    end
    return list
end

-- Отписка от всех стаканов, на которые подписан скрипт; on_server снимает и заказ стаканов на сервере
function UnSubscribeAllOnQuote(on_server)
    for key, codes in pairs(quote_subs) do
        if on_server then Unsubscribe_Level_II_Quotes(codes.class_code, codes.sec_code) end
        quote_subs[key] = nil
    end
    return true
end

function IsSubscribedOnQuote(class_code, sec_code)
    return quote_subs[sub_key(class_code, sec_code)] ~= nil
end

------------------------------------------------------------------------------------------------
-- Commands

local commands = {}

-- Runs Lua code in the script and returns its first result.
function commands.RunScript(data)
    if type(data.code) ~= "string" then error("RunScript: нет кода (code)", 0) end
    local chunk, err = load(data.code, "RunScript", "t")
    if not chunk then error(err, 0) end
    return (chunk())
end

local function need_codes(data)
    if type(data.class_code) ~= "string" or type(data.sec_code) ~= "string" then
        error(tostring(data.cmd) .. ": нужны class_code и sec_code", 0)
    end
    return data.class_code, data.sec_code
end

function commands.Subscribe(data)
    if data.func == "OnQuote" then
        local class_code, sec_code = need_codes(data)
        if not Subscribe_Level_II_Quotes(class_code, sec_code) then
            error("Не удалось подписаться на стакан " .. class_code .. " " .. sec_code, 0)
        end
        quote_subs[sub_key(class_code, sec_code)] = { class_code = class_code, sec_code = sec_code }
    elseif data.func == "OnParam" then
        if data.params then
            -- JSON array of parameter names, sent as a string
            local names = json.decode(data.params)
            if type(names) ~= "table" then error("Subscribe: params должен быть массивом имён", 0) end
            callback_params = {}
            for _, name in ipairs(names) do callback_params[#callback_params + 1] = tostring(name) end
            for _, codes in pairs(param_subs) do request_params(codes.class_code, codes.sec_code) end
            for _, codes in pairs(price_subs) do request_params(codes.class_code, codes.sec_code) end
        end
        if data.class_code or data.sec_code then
            local class_code, sec_code = need_codes(data)
            if not request_params(class_code, sec_code) then
                error("Не удалось заказать параметры " .. class_code .. " " .. sec_code, 0)
            end
            param_subs[sub_key(class_code, sec_code)] = { class_code = class_code, sec_code = sec_code }
        end
    else
        error("Subscribe: неизвестная функция " .. tostring(data.func), 0)
    end
    return nil
end

function commands.UnSubscribe(data)
    if data.func == "OnQuote" then
        local class_code, sec_code = need_codes(data)
        quote_subs[sub_key(class_code, sec_code)] = nil
        Unsubscribe_Level_II_Quotes(class_code, sec_code)
    elseif data.func == "OnParam" then
        local class_code, sec_code = need_codes(data)
        local key = sub_key(class_code, sec_code)
        param_subs[key] = nil
        if not price_subs[key] then cancel_params(class_code, sec_code) end
    else
        error("UnSubscribe: неизвестная функция " .. tostring(data.func), 0)
    end
    return nil
end

local function encode_response(id, status, data, err)
    return json.encode({ id = id, status = status, data = data, error = err },
        { keyorder = { "id", "status", "data", "error" } })
end

-- A success response; the result is encoded first, so a value JSON cannot hold gives an error
local function success_response(id, result)
    local ok, data = pcall(json.encode, result)
    if not ok or not data then
        return encode_response(id, "Error", json.null, "Результат нельзя передать в JSON: " .. tostring(data))
    end
    return '{"id":' .. json.encode(id) .. ',"status":"Success","data":' .. data .. ',"error":null}'
end

-- Handles one request line and returns the response line.
local function handle_request(line)
    local req, _, err = json.decode(line)
    if type(req) ~= "table" then
        return encode_response(json.null, "Error", json.null, "Неверный запрос: " .. tostring(err))
    end
    local id = req.id or json.null
    local command = commands[req.cmd]
    if not command then
        return encode_response(id, "Error", json.null, "Неизвестная команда: " .. tostring(req.cmd))
    end
    local data = type(req.data) == "table" and req.data or {}
    data.cmd = req.cmd
    local ok, result = pcall(command, data)
    if not ok then
        return encode_response(id, "Error", json.null, tostring(result))
    end
    if result == nil then result = json.null end
    return success_response(id, result)
end

------------------------------------------------------------------------------------------------
-- QUIK callbacks

function OnStop()
    running = false
end

function OnConnected(flag)
    push_callback("OnConnected", { flag = flag })
end

function OnDisconnected()
    push_callback("OnDisconnected", {})
end

function OnQuote(class_code, sec_code)
    if not quote_subs[sub_key(class_code, sec_code)] then return end
    local q = getQuoteLevel2(class_code, sec_code) or {}
    push_callback("OnQuote", {
        class_code = class_code, sec_code = sec_code,
        bid_count = q.bid_count, offer_count = q.offer_count,
        bid = q.bid, offer = q.offer,
    })
end

function OnParam(class_code, sec_code)
    local key = sub_key(class_code, sec_code)
    if not param_subs[key] and not price_subs[key] then return end
    local data = { class_code = class_code, sec_code = sec_code }
    for _, name in ipairs(callback_params) do
        data[name] = param_value(class_code, sec_code, name)
    end
    if price_subs[key] then data.LAST = param_value(class_code, sec_code, "LAST") end
    push_callback("OnParam", data)
end

-- These callbacks pass QUIK's table for the row as it is.
function OnOrder(order) push_callback("OnOrder", order) end
function OnStopOrder(stop_order) push_callback("OnStopOrder", stop_order) end
function OnTrade(trade) push_callback("OnTrade", trade) end
function OnTransReply(trans_reply) push_callback("OnTransReply", trans_reply) end
function OnFuturesClientHolding(holding) push_callback("OnFuturesClientHolding", holding) end
function OnDepoLimit(depo_limit) push_callback("OnDepoLimit", depo_limit) end
function OnMoneyLimit(money_limit) push_callback("OnMoneyLimit", money_limit) end

------------------------------------------------------------------------------------------------
-- Main loop

-- Accepts a waiting client; a new client replaces the previous one.
local function accept(server, conn)
    local sock = server:accept()
    if not sock then return conn, false end
    close_conn(conn)
    return new_conn(sock), true
end

-- One pass over the sockets. Returns true when something was done.
local function poll()
    local busy, accepted
    req_conn, accepted = accept(req_server, req_conn)
    busy = accepted
    cb_conn, accepted = accept(cb_server, cb_conn)
    busy = busy or accepted

    if req_conn then
        local lines, closed = read_lines(req_conn)
        for _, line in ipairs(lines) do
            if line ~= "" then
                table.insert(req_conn.out, handle_request(line) .. "\n")
                busy = true
            end
        end
        if closed or not flush(req_conn) then req_conn = close_conn(req_conn) end
    end

    drain_callbacks()
    if cb_conn then
        -- Nothing is read here: the read only tells that the client went away.
        local _, closed = read_lines(cb_conn)
        if #cb_conn.out > 0 then busy = true end
        if closed or not flush(cb_conn) then cb_conn = close_conn(cb_conn) end
    end
    return busy
end

local function listen(port)
    local server, err = socket.bind(HOST, port)
    if not server then error("QuikLuaConnector: порт " .. port .. " недоступен: " .. tostring(err), 0) end
    server:settimeout(0)
    return server
end

function main()
    local ok, err = pcall(function()
        req_server = listen(PORT)
        cb_server = listen(PORT + 1)
    end)
    if not ok then
        message(tostring(err), 3)
        return
    end
    message("QuikLuaConnector " .. SCRIPT_VERSION .. ": порты " .. PORT .. " и " .. (PORT + 1), 1)
    while running do
        if poll() then sleep(1) else sleep(10) end
    end
    req_conn = close_conn(req_conn)
    cb_conn = close_conn(cb_conn)
    req_server:close()
    cb_server:close()
end
