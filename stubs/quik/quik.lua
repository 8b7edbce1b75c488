-- QUIK terminal stand-in. The real QUIK terminal (a Windows program connected to a broker's
-- server) cannot run here; this program plays its part for the connector's Lua script.
--
--   lua5.4 stubs/quik/quik.lua [--port P] [--data FILE]
--
-- It defines the QLua functions and tables that QuikLuaConnector/lua/QuikLuaConnector.lua
-- and the library's RunScript code call, loads that script unchanged (its ports: P and P+1),
-- runs its main() as a coroutine (sleep() yields) and calls its callbacks as QUIK does. The
-- market comes from the data file (default: data.lua beside this file); sendTransaction fills
-- orders against the order books and moves positions. Own active limit orders show in
-- getQuoteLevel2 and trade when a new book reaches their price.
--
-- Control port P+2: one text command per line, the answer is one line "OK" or "ERR <text>":
--   book <class> <sec> <bids> <offers>   each side "price:qty,price:qty,..." or "-" for empty
--   param <class> <sec> <NAME> <value>   sets a parameter; LAST also checks stop orders
--   disconnect | connect                 drops / restores the server connection
--   stop                                 stops the script (OnStop) and the stand-in

local socket = require("socket")

local here = arg[0]:match("^(.*)[/\\]") or "."
local port = 5000
local data_file = here .. "/data.lua"
local script_file = here .. "/../../QuikLuaConnector/lua/QuikLuaConnector.lua"

local i = 1
while arg[i] do
    if arg[i] == "--port" then port = tonumber(arg[i + 1]); i = i + 2
    elseif arg[i] == "--data" then data_file = arg[i + 1]; i = i + 2
    else io.stderr:write("usage: lua5.4 quik.lua [--port P] [--data FILE]\n"); os.exit(2) end
end
if not port then io.stderr:write("quik.lua: --port needs a number\n"); os.exit(2) end

local D = dofile(data_file)

local EPS = 1e-9
local connected = true
local connect_time = os.date("%H:%M:%S")

-- QUIK's tables (getItem / getNumberOf / SearchItems); indexes are 0-based outside
local tables = {
    classes = D.classes,
    securities = D.securities,
    trade_accounts = D.trade_accounts,
    firms = D.firms,
    money_limits = D.money_limits,
    depo_limits = D.depo_limits,
    futures_client_limits = D.futures_client_limits,
    futures_client_holding = D.futures_client_holding,
    orders = {},
    stop_orders = {},
    trades = {},
}

-- Numbering of orders, stop orders and trades (separate ranges, as QUIK's numbers differ)
local seq = { order = 1000000, stop_order = 2000000, trade = 3000000, server_trans = 0 }
local function next_num(kind)
    seq[kind] = seq[kind] + 1
    return seq[kind]
end

-- What an order or stop order row does not show: market flag, stop order settings
local order_state = {}  -- [order_num] = {market, condition, stop (the stop order row)}
local stop_state = {}   -- [order_num] = {kind, market_sl, market_tp, kill_partly, activated, extreme}

local l2_subs = {}         -- ["CLASS|SEC"] = true
for _, codes in ipairs(D.level2_subscriptions or {}) do l2_subs[codes[1] .. "|" .. codes[2]] = true end
local param_requests = {}  -- ["CLASS|SEC"] = {NAME = true}
local tasks = {}           -- work done after the script yields (transaction processing)

------------------------------------------------------------------------------------------------
-- Helpers

local function key(class_code, sec_code)
    return tostring(class_code) .. "|" .. tostring(sec_code)
end

local function copy(t)
    if type(t) ~= "table" then return t end
    local c = {}
    for k, v in pairs(t) do c[k] = copy(v) end
    return c
end

-- Rows of a table whose fields equal the given values
local function find_all(name, fields)
    local rows = {}
    for _, row in ipairs(tables[name]) do
        local ok = true
        for k, v in pairs(fields) do
            if row[k] ~= v then ok = false; break end
        end
        if ok then rows[#rows + 1] = row end
    end
    return rows
end

local function find(name, fields)
    return find_all(name, fields)[1]
end

-- A nil value would drop out of the fields of find(): lookups by the caller's arguments check
-- first that all were given
local function given(...)
    for n = 1, select("#", ...) do
        if select(n, ...) == nil then return false end
    end
    return true
end

local function security(class_code, sec_code)
    if not given(class_code, sec_code) then return nil end
    return find("securities", { class_code = class_code, code = sec_code })
end

local function market(class_code)
    return D.markets[class_code]
end

local function param(class_code, sec_code, name)
    local p = D.params[class_code] and D.params[class_code][sec_code]
    return p and p[name]
end

-- "123,5" and "123.5" both read as 123.5
local function to_number(s)
    if type(s) == "number" then return s end
    if type(s) ~= "string" then return nil end
    return tonumber((s:gsub(",", ".")))
end

local function to_int(s)
    local n = to_number(s)
    return n and math.tointeger(n)
end

-- Numbers as QUIK's strings show them: no exponent, no trailing zeros
local function fmt_number(v)
    if math.type(v) == "integer" then return tostring(v) end
    local s = string.format("%.10f", v):gsub("0+$", ""):gsub("%.$", "")
    return s
end

local function fmt_price(sec, price)
    return string.format("%." .. (sec and sec.scale or 0) .. "f", price)
end

local function now_table()
    local t = socket.gettime()
    local d = os.date("*t", math.floor(t))
    local ms = math.floor((t % 1) * 1000)
    return { year = d.year, month = d.month, day = d.day, hour = d.hour, min = d.min, sec = d.sec,
             ms = ms, mcs = ms * 1000, week_day = d.wday - 1 }
end

local function on_price_step(sec, price)
    local steps = price / sec.min_price_step
    return math.abs(steps - math.floor(steps + 0.5)) < 1e-6
end

-- Calls a callback of the script if it defines one (QUIK does the same)
local function callback(name, ...)
    local f = rawget(_G, name)
    if type(f) ~= "function" then return end
    local ok, err = pcall(f, ...)
    if not ok then io.stderr:write("quik.lua: error in ", name, ": ", tostring(err), "\n") end
end

local function later(fn)
    tasks[#tasks + 1] = fn
end

local function run_tasks()
    while #tasks > 0 do
        local ok, err = pcall(table.remove(tasks, 1))
        if not ok then io.stderr:write("quik.lua: ", tostring(err), "\n") end
    end
end

------------------------------------------------------------------------------------------------
-- Order books: levels {price, qty}, best first. Own active limit orders are added when shown.

local function book(class_code, sec_code)
    D.books[class_code] = D.books[class_code] or {}
    local b = D.books[class_code][sec_code]
    if not b then
        b = { bid = {}, offer = {} }
        D.books[class_code][sec_code] = b
    end
    return b
end

local function sort_book(b)
    table.sort(b.bid, function(x, y) return x[1] > y[1] end)
    table.sort(b.offer, function(x, y) return x[1] < y[1] end)
end

for _, by_sec in pairs(D.books) do
    for _, b in pairs(by_sec) do sort_book(b) end
end

local function active(row) return row.flags & 1 ~= 0 end
local function is_sell(row) return row.flags & 4 ~= 0 end

-- The book as getQuoteLevel2 gives it: both sides ascending by price, values as strings
local function quote_level2(class_code, sec_code)
    local sec = security(class_code, sec_code)
    local levels = { bid = {}, offer = {} }
    local function add(side, price, qty)
        local p = fmt_price(sec, price)
        levels[side][p] = (levels[side][p] or 0) + qty
    end
    local b = book(class_code, sec_code)
    for _, lvl in ipairs(b.bid) do add("bid", lvl[1], lvl[2]) end
    for _, lvl in ipairs(b.offer) do add("offer", lvl[1], lvl[2]) end
    for _, o in ipairs(tables.orders) do
        if active(o) and o.class_code == class_code and o.sec_code == sec_code then
            add(is_sell(o) and "offer" or "bid", o.price, o.balance)
        end
    end
    local result = {}
    for _, side in ipairs({ "bid", "offer" }) do
        local list = {}
        for p, qty in pairs(levels[side]) do list[#list + 1] = { price = p, quantity = tostring(qty) } end
        table.sort(list, function(x, y) return tonumber(x.price) < tonumber(y.price) end)
        result[side] = list
        result[side .. "_count"] = tostring(#list)
    end
    return result
end

------------------------------------------------------------------------------------------------
-- Parameters

local ENUM_IMAGES = {
    STATUS = { [0] = "приостановлена", [1] = "торгуется" },
    TRADINGSTATUS = { [0] = "закрыта", [1] = "открыта" },
}
local LONG_PARAMS = { SEC_SCALE = true, NUMTRADES = true, NUMBIDS = true, NUMOFFERS = true, QTY = true, VOLTODAY = true }

local function param_ex(class_code, sec_code, name)
    local v = param(class_code, sec_code, name)
    if v == nil then
        return { param_type = "0", param_value = "", param_image = "", result = "0" }
    end
    if type(v) == "string" then
        return { param_type = "3", param_value = v, param_image = v, result = "1" }
    end
    local image
    local ptype = "1"
    if ENUM_IMAGES[name] then
        ptype, image = "4", ENUM_IMAGES[name][v] or fmt_number(v)
    elseif LONG_PARAMS[name] then
        ptype, image = "2", fmt_number(v)
    else
        local sec = security(class_code, sec_code)
        image = (sec and name ~= "STEPPRICE") and fmt_price(sec, v) or fmt_number(v)
    end
    return { param_type = ptype, param_value = fmt_number(v), param_image = image, result = "1" }
end

local check_stop_orders  -- defined with the stop orders below

-- Sets a parameter and tells the script (OnParam) when the instrument's parameters are ordered
local function set_param(class_code, sec_code, name, value)
    D.params[class_code] = D.params[class_code] or {}
    D.params[class_code][sec_code] = D.params[class_code][sec_code] or {}
    D.params[class_code][sec_code][name] = value
    if next(param_requests[key(class_code, sec_code)] or {}) then
        callback("OnParam", class_code, sec_code)
    end
    if name == "LAST" then check_stop_orders(class_code, sec_code, value) end
end

-- After a book change: BID / OFFER follow the best levels, subscribers get OnQuote
local function book_changed(class_code, sec_code)
    local q = quote_level2(class_code, sec_code)
    local best_bid, best_offer = q.bid[#q.bid], q.offer[1]
    local bid = best_bid and tonumber(best_bid.price) or 0
    local offer = best_offer and tonumber(best_offer.price) or 0
    if param(class_code, sec_code, "BID") ~= bid then set_param(class_code, sec_code, "BID", bid) end
    if param(class_code, sec_code, "OFFER") ~= offer then set_param(class_code, sec_code, "OFFER", offer) end
    if l2_subs[key(class_code, sec_code)] then callback("OnQuote", class_code, sec_code) end
end

------------------------------------------------------------------------------------------------
-- Positions and limits

-- Money value of `qty` lots at `price`: futures through the price step's cost, others by lot size
local function value_of(sec, price, qty)
    if market(sec.class_code) == "futures" then
        local step_price = param(sec.class_code, sec.code, "STEPPRICE") or 0
        local step = param(sec.class_code, sec.code, "SEC_PRICE_STEP") or sec.min_price_step
        return price * qty * step_price / step
    end
    return price * qty * sec.lot_size
end

local function commission(sec, price, qty)
    local fee = D.fees and D.fees[sec.class_code] or {}
    return (fee.per_lot or 0) * qty + (fee.rate or 0) * value_of(sec, price, qty)
end

-- Average price of a position of `pos` at `avg` after a trade of `delta` at `price`
local function average(pos, avg, delta, price)
    local new = pos + delta
    if new == 0 then return 0 end
    if pos == 0 or (pos > 0) ~= (new > 0) then return price end
    if (pos > 0) == (delta > 0) then
        return (avg * math.abs(pos) + price * math.abs(delta)) / math.abs(new)
    end
    return avg
end

-- The rows of a limit table; when there are none, they are made from a template row
local function rows_or_new(name, fields, template)
    local rows = find_all(name, fields)
    if #rows == 0 and template then
        local row = copy(template)
        for k, v in pairs(fields) do row[k] = v end
        table.insert(tables[name], row)
        rows = { row }
    end
    return rows
end

local function futures_holding(firmid, account, sec_code)
    local template = {
        startbuy = 0, startsell = 0, startnet = 0, todaybuy = 0, todaysell = 0, totalnet = 0,
        openbuys = 0, opensells = 0, cbplused = 0, cbplplanned = 0, varmargin = 0, avrposnprice = 0,
        positionvalue = 0, real_varmargin = 0, total_varmargin = 0, session_status = 1,
    }
    return rows_or_new("futures_client_holding",
        { firmid = firmid, trdaccid = account, sec_code = sec_code, type = 0 }, template)[1]
end

-- Guarantee (GO) of one lot of a futures contract
local function futures_go(sec_code, buy)
    local sec = find("securities", { code = sec_code })
    if not sec then return 0 end
    return param(sec.class_code, sec_code, buy and "BUYDEPO" or "SELLDEPO") or 0
end

-- Recounts open orders of a futures holding and the account's used guarantee
local function update_futures(firmid, account, sec_code)
    local h = futures_holding(firmid, account, sec_code)
    h.openbuys, h.opensells = 0, 0
    for _, o in ipairs(tables.orders) do
        if active(o) and o.account == account and o.sec_code == sec_code then
            if is_sell(o) then h.opensells = h.opensells + o.balance else h.openbuys = h.openbuys + o.balance end
        end
    end
    local lim = find("futures_client_limits", { firmid = firmid, trdaccid = account, limit_type = 0 })
    if lim then
        local for_positions, for_orders = 0, 0
        for _, row in ipairs(find_all("futures_client_holding", { firmid = firmid, trdaccid = account })) do
            for_positions = for_positions + math.abs(row.totalnet) * futures_go(row.sec_code, row.totalnet > 0)
            for_orders = for_orders + row.openbuys * futures_go(row.sec_code, true)
                + row.opensells * futures_go(row.sec_code, false)
        end
        lim.cbplused_for_positions = for_positions
        lim.cbplused_for_orders = for_orders
        lim.cbplused = for_positions + for_orders
        lim.cbplplanned = lim.cbplimit - lim.cbplused
        h.cbplused = math.abs(h.totalnet) * futures_go(sec_code, h.totalnet > 0)
        h.cbplplanned = lim.cbplplanned
    end
    callback("OnFuturesClientHolding", copy(h))
end

local function money_rows(firmid, client_code, currcode)
    local template = find("money_limits", { firmid = firmid, client_code = client_code })
    if template then
        template = copy(template)
        template.openbal, template.currentbal, template.locked, template.wa_position_price = 0, 0, 0, 0
    end
    return rows_or_new("money_limits", { firmid = firmid, client_code = client_code, currcode = currcode }, template)
end

local function add_money(rows, amount, price)
    for _, row in ipairs(rows) do
        if price then row.wa_position_price = average(row.currentbal, row.wa_position_price, amount, price) end
        row.currentbal = row.currentbal + amount
        callback("OnMoneyLimit", copy(row))
    end
end

-- Moves the position by the trades of one order: `fills` is a list of {price, qty}
local function move_position(order, fills)
    local sec = security(order.class_code, order.sec_code)
    local sign = is_sell(order) and -1 or 1
    local kind = market(order.class_code)
    if kind == "futures" then
        local h = futures_holding(order.firmid, order.account, order.sec_code)
        for _, f in ipairs(fills) do
            h.avrposnprice = average(h.totalnet, h.avrposnprice, sign * f[2], f[1])
            h.totalnet = h.totalnet + sign * f[2]
            if sign > 0 then h.todaybuy = h.todaybuy + f[2] else h.todaysell = h.todaysell + f[2] end
        end
        h.positionvalue = value_of(sec, h.avrposnprice, h.totalnet)
        -- OnFuturesClientHolding follows from update_futures
    elseif kind == "stock" or kind == "currency" then
        local value = 0
        for _, f in ipairs(fills) do value = value + value_of(sec, f[1], f[2]) end
        if kind == "stock" then
            local template = find("depo_limits", { firmid = order.firmid, client_code = order.client_code })
            if template then
                template = copy(template)
                template.openbal, template.currentbal, template.awg_position_price = 0, 0, 0
            end
            local rows = rows_or_new("depo_limits", { firmid = order.firmid, client_code = order.client_code,
                trdaccid = order.account, sec_code = order.sec_code }, template)
            for _, row in ipairs(rows) do
                for _, f in ipairs(fills) do
                    local pieces = sign * f[2] * sec.lot_size
                    row.awg_position_price = average(row.currentbal, row.awg_position_price, pieces, f[1])
                    row.currentbal = row.currentbal + pieces
                end
                callback("OnDepoLimit", copy(row))
            end
        else
            local currency = money_rows(order.firmid, order.client_code, order.sec_code:sub(1, 3))
            for _, f in ipairs(fills) do add_money(currency, sign * f[2] * sec.lot_size, f[1]) end
        end
        add_money(money_rows(order.firmid, order.client_code, "SUR"), -sign * value)
    end
end

-- Best price on one side of the book (own orders not counted), or LAST
local function best_price(class_code, sec_code, buy)
    local side = buy and book(class_code, sec_code).offer or book(class_code, sec_code).bid
    if side[1] then return side[1][1] end
    return param(class_code, sec_code, "LAST") or 0
end

-- How many lots can be bought or sold at `price`, and the commission for them (CalcBuySell)
local function max_lots(class_code, sec_code, client_code, account, price, buy, is_market)
    local sec = security(class_code, sec_code)
    local acc = given(account, client_code) and find("trade_accounts", { trdaccid = account })
    if not sec or not acc then return 0, 0 end
    if is_market or not price or price <= 0 then price = best_price(class_code, sec_code, buy) end
    if price <= 0 then return 0, 0 end
    local kind = market(class_code)
    local lots = 0
    if kind == "futures" then
        local lim = find("futures_client_limits", { firmid = acc.firmid, trdaccid = account, limit_type = 0 })
        local h = find("futures_client_holding", { firmid = acc.firmid, trdaccid = account, sec_code = sec_code, type = 0 })
        local net = h and h.totalnet or 0
        local go = futures_go(sec_code, buy)
        lots = buy and math.max(-net, 0) or math.max(net, 0)
        if lim and go > 0 then lots = lots + math.max(math.floor(lim.cbplplanned / go), 0) end
    else
        local fee = D.fees and D.fees[class_code] or {}
        if buy then
            local money = find("money_limits", { firmid = acc.firmid, client_code = client_code, currcode = "SUR", limit_kind = 0 })
            local cost = value_of(sec, price, 1) * (1 + (fee.rate or 0)) + (fee.per_lot or 0)
            if money then lots = math.floor(money.currentbal / cost) end
        elseif kind == "stock" then
            local depo = find("depo_limits", { firmid = acc.firmid, client_code = client_code, trdaccid = account, sec_code = sec_code, limit_kind = 0 })
            if depo then lots = math.floor(depo.currentbal / sec.lot_size) end
        else
            local money = find("money_limits", { firmid = acc.firmid, client_code = client_code, currcode = sec_code:sub(1, 3), limit_kind = 0 })
            if money then lots = math.floor(money.currentbal / sec.lot_size) end
        end
        lots = math.max(lots, 0)
    end
    return lots, commission(sec, price, lots)
end

------------------------------------------------------------------------------------------------
-- Orders

local function set_state(row, state)
    row.flags = (row.flags & ~3) | (state == "active" and 1 or state == "canceled" and 2 or 0)
    if state == "canceled" then row.withdraw_datetime = now_table() end
end

-- A new order row (active, nothing filled yet)
local function new_order(p)
    local sec = security(p.class_code, p.sec_code)
    local num = next_num("order")
    local row = {
        order_num = num, flags = 1 | (p.sell and 4 or 0) | (p.market and 0 or 8),
        trans_id = p.trans_id, account = p.account, client_code = p.client_code, firmid = p.firmid,
        brokerref = p.brokerref, class_code = p.class_code, sec_code = p.sec_code,
        price = p.market and 0 or p.price, qty = p.qty, balance = p.qty,
        value = p.market and 0 or value_of(sec, p.price, p.qty), filled_value = 0, awg_price = 0,
        linkedorder = 0, exchange_code = "", datetime = now_table(),
    }
    table.insert(tables.orders, row)
    order_state[num] = { market = p.market, condition = p.condition, stop = p.stop }
    return row
end

local function find_order(name, num)
    for _, row in ipairs(tables[name]) do
        if row.order_num == num then return row end
    end
end

local linked_order_done  -- defined with the stop orders below

-- Takes from the book what an order can take. Returns the fills {price, qty}.
local function take_from_book(order, st)
    local side = is_sell(order) and book(order.class_code, order.sec_code).bid
        or book(order.class_code, order.sec_code).offer
    local qty = order.balance
    if st.condition == "FILL_OR_KILL" then
        local available = 0
        for _, lvl in ipairs(side) do
            if st.market or (is_sell(order) and lvl[1] >= order.price - EPS) or (not is_sell(order) and lvl[1] <= order.price + EPS) then
                available = available + lvl[2]
            end
        end
        if available < qty then return {} end
    end
    local fills = {}
    while qty > 0 and side[1] do
        local lvl = side[1]
        if not st.market and ((is_sell(order) and lvl[1] < order.price - EPS) or (not is_sell(order) and lvl[1] > order.price + EPS)) then
            break
        end
        local q = math.min(qty, lvl[2])
        fills[#fills + 1] = { lvl[1], q }
        lvl[2] = lvl[2] - q
        qty = qty - q
        if lvl[2] <= 0 then table.remove(side, 1) end
    end
    return fills
end

-- Fills an active order against the book and reports each step to the script. `placed`: the
-- order is new, so its open quantity counts in the holding even when nothing trades.
local function run_order(order, placed)
    local st = order_state[order.order_num]
    local sec = security(order.class_code, order.sec_code)
    local fills = active(order) and take_from_book(order, st) or {}
    local filled = 0
    for _, f in ipairs(fills) do
        local value = value_of(sec, f[1], f[2])
        local trade = {
            trade_num = next_num("trade"), order_num = order.order_num, trans_id = order.trans_id,
            flags = order.flags & 4, account = order.account, client_code = order.client_code,
            firmid = order.firmid, brokerref = order.brokerref, class_code = order.class_code,
            sec_code = order.sec_code, price = f[1], qty = f[2], value = value,
            exchange_comission = commission(sec, f[1], f[2]), clearing_comission = 0,
            tech_center_comission = 0, broker_comission = 0, trade_currency = "SUR",
            exchange_code = "", datetime = now_table(),
        }
        table.insert(tables.trades, trade)
        order.balance = order.balance - f[2]
        order.filled_value = order.filled_value + value
        filled = filled + f[2]
        order.awg_price = (order.awg_price * (filled - f[2]) + f[1] * f[2]) / filled
        callback("OnTrade", copy(trade))
    end
    if order.balance == 0 then
        set_state(order, "done")
    elseif active(order) and (st.market or st.condition == "KILL_BALANCE" or st.condition == "FILL_OR_KILL") then
        set_state(order, "canceled")
    end
    if st.market then order.value = order.filled_value end
    local changed = #fills > 0 or not active(order)
    if changed then callback("OnOrder", copy(order)) end
    if #fills > 0 then move_position(order, fills) end
    if market(order.class_code) == "futures" and (changed or placed) then
        update_futures(order.firmid, order.account, order.sec_code)
    end
    if #fills > 0 and st.stop then linked_order_done(st.stop, order) end
    if changed or placed then book_changed(order.class_code, order.sec_code) end
    return changed
end

local function cancel_order(order)
    set_state(order, "canceled")
    callback("OnOrder", copy(order))
    if market(order.class_code) == "futures" then update_futures(order.firmid, order.account, order.sec_code) end
    book_changed(order.class_code, order.sec_code)
end

------------------------------------------------------------------------------------------------
-- Stop orders

local STOP_KINDS = {
    SIMPLE_STOP_ORDER = 1,
    WITH_LINKED_LIMIT_ORDER = 3,
    TAKE_PROFIT_STOP_ORDER = 6,
    TAKE_PROFIT_AND_STOP_LIMIT_ORDER = 9,
}

-- Stop-limit condition: a buy stop fires when LAST rises to the price, a sell stop when it falls
local function stop_hit(sell, last, price)
    if sell then return last <= price + EPS end
    return last >= price - EPS
end

-- Ends a stop order by placing its order (trans_id of the stop order)
local function fire_stop(so, price, is_market)
    local st = stop_state[so.order_num]
    if st.kind == 3 and so.co_order_num ~= 0 then
        local linked = find_order("orders", so.co_order_num)
        if linked and active(linked) then cancel_order(linked) end
    end
    local order = new_order({
        class_code = so.class_code, sec_code = so.sec_code, account = so.account, firmid = so.firmid,
        client_code = so.client_code, brokerref = so.brokerref, trans_id = so.trans_id,
        sell = is_sell(so), price = price, qty = so.balance, market = is_market,
    })
    set_state(so, "done")
    so.linkedorder = order.order_num
    so.activation_date_time = now_table()
    callback("OnStopOrder", copy(so))
    callback("OnOrder", copy(order))
    run_order(order, true)
    so.filled_qty = order.qty - order.balance
end

-- Take-profit: activates when LAST reaches the price, then fires when LAST turns back by OFFSET
-- from its best value; the order price is that LAST worse by SPREAD.
local function take_profit_step(so, st, last)
    local sell = is_sell(so)
    if not st.activated then
        if (sell and last < so.condition_price - EPS) or (not sell and last > so.condition_price + EPS) then return end
        st.activated = true
        st.extreme = last
    end
    st.extreme = sell and math.max(st.extreme, last) or math.min(st.extreme, last)
    local offset = so.offset_unit == 1 and st.extreme * so.offset / 100 or so.offset
    if (sell and last > st.extreme - offset + EPS) or (not sell and last < st.extreme + offset - EPS) then return end
    local spread = so.spread_unit == 1 and last * so.spread / 100 or so.spread
    local sec = security(so.class_code, so.sec_code)
    local steps = (sell and (last - spread) or (last + spread)) / sec.min_price_step
    steps = sell and math.floor(steps + 1e-6) or math.ceil(steps - 1e-6)
    fire_stop(so, tonumber(fmt_price(sec, steps * sec.min_price_step)), st.market_tp)
end

check_stop_orders = function(class_code, sec_code, last)
    local list = {}
    for _, so in ipairs(tables.stop_orders) do
        if active(so) and so.class_code == class_code and so.sec_code == sec_code then list[#list + 1] = so end
    end
    for _, so in ipairs(list) do
        local st = stop_state[so.order_num]
        if active(so) then
            if st.kind == 1 or st.kind == 3 then
                if stop_hit(is_sell(so), last, so.condition_price) then fire_stop(so, so.price, st.market_sl) end
            elseif st.kind == 6 then
                take_profit_step(so, st, last)
            elseif st.kind == 9 then
                if stop_hit(is_sell(so), last, so.condition_price2) then
                    fire_stop(so, so.price, st.market_sl)
                else
                    take_profit_step(so, st, last)
                end
            end
        end
    end
end

-- The limit order of a WITH_LINKED_LIMIT_ORDER stop order traded: filled whole, the stop order
-- is withdrawn; in part, it is withdrawn (KILL_IF_LINKED_ORDER_PARTLY_FILLED) or shrinks.
linked_order_done = function(so, order)
    if not active(so) or so.co_order_num ~= order.order_num then return end
    local st = stop_state[so.order_num]
    if order.balance == 0 or st.kill_partly then
        set_state(so, "canceled")
    else
        so.balance = order.balance
    end
    callback("OnStopOrder", copy(so))
end

------------------------------------------------------------------------------------------------
-- Transactions

-- CLIENT_CODE "10001//comment" carries the client code and the order's comment (brokerref)
local function client_and_ref(t)
    local client_code = type(t.CLIENT_CODE) == "string" and t.CLIENT_CODE or ""
    local code, comment = client_code:match("^(.-)//(.*)$")
    if code then client_code = code end
    if client_code == "" then client_code = D.client_code end
    return client_code, comment or (type(t.COMMENT) == "string" and t.COMMENT) or ""
end

local function trans_reply(t, status, msg, row)
    local now = now_table()
    row = row or {}
    return {
        trans_id = to_int(t.TRANS_ID) or 0, status = status, result_msg = msg,
        date_time = now, time = now.hour * 10000 + now.min * 100 + now.sec,
        server_trans_id = next_num("server_trans"), uid = tonumber(D.info.USERID) or 0,
        order_num = row.order_num or 0, flags = row.flags or 0,
        price = row.price or to_number(t.PRICE) or 0, quantity = row.qty or to_int(t.QUANTITY) or 0,
        balance = row.balance or 0, firm_id = row.firmid or "", account = t.ACCOUNT or row.account or "",
        client_code = row.client_code or (client_and_ref(t)), brokerref = row.brokerref or select(2, client_and_ref(t)),
        class_code = t.CLASSCODE or "", sec_code = t.SECCODE or "", exchange_code = "",
        error_code = 0, error_site = 0,
    }
end

local function reply(t, status, msg, row)
    callback("OnTransReply", trans_reply(t, status, msg, row))
end

-- Checks QUIK makes before a transaction leaves the terminal. Returns the error text or nil.
local function check_transaction(t)
    if not connected then return "Нет соединения с сервером QUIK" end
    for k, v in pairs(t) do
        if type(k) ~= "string" or type(v) ~= "string" then
            return "Значение параметра " .. tostring(k) .. " должно быть строкой"
        end
    end
    local trans_id = to_int(t.TRANS_ID)
    if not trans_id or trans_id <= 0 or trans_id > 2147483647 then return "Неверно указан TRANS_ID" end
    local action = t.ACTION
    if action ~= "NEW_ORDER" and action ~= "KILL_ORDER" and action ~= "NEW_STOP_ORDER" and action ~= "KILL_STOP_ORDER" then
        return "Неизвестное действие ACTION: " .. tostring(action)
    end
    if not t.CLASSCODE or not find("classes", { code = t.CLASSCODE }) then
        return "Не найден класс " .. tostring(t.CLASSCODE)
    end
    if not security(t.CLASSCODE, t.SECCODE) then
        return "Не найден инструмент " .. tostring(t.SECCODE) .. " в классе " .. t.CLASSCODE
    end
    if action == "KILL_ORDER" then
        if not to_int(t.ORDER_KEY) then return "Неверно указан ORDER_KEY" end
        return nil
    elseif action == "KILL_STOP_ORDER" then
        if not to_int(t.STOP_ORDER_KEY) then return "Неверно указан STOP_ORDER_KEY" end
        return nil
    end
    local acc = t.ACCOUNT and find("trade_accounts", { trdaccid = t.ACCOUNT })
    if not acc then return "Не найден счет " .. tostring(t.ACCOUNT) end
    if not acc.class_codes:find("|" .. t.CLASSCODE .. "|", 1, true) then
        return "Счет " .. t.ACCOUNT .. " не может использоваться для класса " .. t.CLASSCODE
    end
    if t.OPERATION ~= "B" and t.OPERATION ~= "S" then return "Неверно указана операция OPERATION" end
    local qty = to_int(t.QUANTITY)
    if not qty or qty <= 0 then return "Неверно указано количество QUANTITY" end
    if action == "NEW_ORDER" then
        if t.TYPE and t.TYPE ~= "L" and t.TYPE ~= "M" then return "Неверно указан тип заявки TYPE" end
        if not to_number(t.PRICE) then return "Неверно указана цена PRICE" end
    else
        local kind = t.STOP_ORDER_KIND or "SIMPLE_STOP_ORDER"
        if not STOP_KINDS[kind] then return "Неизвестный тип стоп-заявки: " .. kind end
        if not to_number(t.STOPPRICE) then return "Неверно указана стоп-цена STOPPRICE" end
        if kind ~= "TAKE_PROFIT_STOP_ORDER" and not to_number(t.PRICE) then return "Неверно указана цена PRICE" end
        if kind == "TAKE_PROFIT_AND_STOP_LIMIT_ORDER" and not to_number(t.STOPPRICE2) then
            return "Неверно указана стоп-цена STOPPRICE2"
        end
        if kind == "WITH_LINKED_LIMIT_ORDER" and not to_number(t.LINKED_ORDER_PRICE) then
            return "Неверно указана цена связанной заявки LINKED_ORDER_PRICE"
        end
    end
    return nil
end

-- Checks of the exchange and the broker for a new order. Returns status and text, or nil.
local function check_order(t, price, market_order)
    local sec = security(t.CLASSCODE, t.SECCODE)
    local status_name = market(t.CLASSCODE) == "futures" and "STATUS" or "TRADINGSTATUS"
    local trading = param(t.CLASSCODE, t.SECCODE, status_name)
    if trading ~= nil and trading ~= 1 then return 4, "Инструмент " .. t.SECCODE .. " сейчас не торгуется" end
    if not market_order then
        if not on_price_step(sec, price) then return 4, "Цена " .. t.PRICE .. " не кратна шагу цены" end
        local low, high = param(t.CLASSCODE, t.SECCODE, "PRICEMIN"), param(t.CLASSCODE, t.SECCODE, "PRICEMAX")
        if (low and low > 0 and price < low - EPS) or (high and high > 0 and price > high + EPS) then
            return 4, "Цена " .. t.PRICE .. " вне допустимого диапазона"
        end
    end
    local client_code = client_and_ref(t)
    local lots = max_lots(t.CLASSCODE, t.SECCODE, client_code, t.ACCOUNT, price, t.OPERATION == "B", market_order)
    if to_int(t.QUANTITY) > lots then
        return 6, "Недостаточно средств: доступно " .. lots .. " лот."
    end
    return nil
end

local function order_params(t)
    local acc = find("trade_accounts", { trdaccid = t.ACCOUNT })
    local client_code, brokerref = client_and_ref(t)
    return {
        class_code = t.CLASSCODE, sec_code = t.SECCODE, account = t.ACCOUNT, firmid = acc.firmid,
        client_code = client_code, brokerref = brokerref, trans_id = to_int(t.TRANS_ID),
        sell = t.OPERATION == "S", qty = to_int(t.QUANTITY),
    }
end

local function new_order_transaction(t)
    local market_order = t.TYPE == "M"
    local price = to_number(t.PRICE)
    local status, msg = check_order(t, price, market_order)
    if status then return reply(t, status, msg) end
    local p = order_params(t)
    p.price, p.market, p.condition = price, market_order, t.EXECUTION_CONDITION
    local order = new_order(p)
    reply(t, 3, "Заявка N " .. order.order_num .. " зарегистрирована", order)
    callback("OnOrder", copy(order))
    run_order(order, true)
end

-- The active row a KILL transaction names; otherwise the refusal goes back as OnTransReply
local function row_to_kill(t, name, num_text, what)
    local row = find_order(name, to_int(num_text))
    if not row or row.class_code ~= t.CLASSCODE or row.sec_code ~= t.SECCODE then
        reply(t, 4, "Не найдена " .. what .. " N " .. num_text .. " для снятия")
    elseif not active(row) then
        reply(t, 4, "Снятие невозможно: " .. what .. " N " .. num_text .. " уже не активна", row)
    else
        return row
    end
end

local function kill_order_transaction(t)
    local order = row_to_kill(t, "orders", t.ORDER_KEY, "заявка")
    if not order then return end
    reply(t, 3, "Заявка N " .. order.order_num .. " снята. Снятое количество: " .. order.balance, order)
    cancel_order(order)
end

local function new_stop_order_transaction(t)
    local kind = STOP_KINDS[t.STOP_ORDER_KIND or "SIMPLE_STOP_ORDER"]
    local p = order_params(t)
    local sell = p.sell
    -- condition: 4 "<=", 5 ">="; a take-profit waits for the opposite move of a stop-limit
    local take_profit = kind == 6 or kind == 9
    local condition = (sell ~= take_profit) and 4 or 5
    local expiry = t.EXPIRY_DATE or "GTC"
    local stopflags = 0
    if t.OFFSET_UNITS == "PERCENTS" then stopflags = stopflags | 8 end
    if t.SPREAD_UNITS == "PERCENTS" then stopflags = stopflags | 16 end
    if expiry == "TODAY" then stopflags = stopflags | 32 end
    if t.MARKET_TAKE_PROFIT == "YES" then stopflags = stopflags | 128 end
    if t.MARKET_STOP_LIMIT == "YES" then stopflags = stopflags | 256 end
    if t.KILL_IF_LINKED_ORDER_PARTLY_FILLED == "YES" then stopflags = stopflags | 2 end
    local so = {
        order_num = next_num("stop_order"), flags = 1 | (sell and 4 or 0) | 8,
        trans_id = p.trans_id, account = p.account, client_code = p.client_code, firmid = p.firmid,
        brokerref = p.brokerref, class_code = p.class_code, sec_code = p.sec_code,
        stop_order_type = kind, condition = condition,
        condition_price = to_number(t.STOPPRICE), condition_price2 = to_number(t.STOPPRICE2) or 0,
        price = to_number(t.PRICE) or 0, qty = p.qty, balance = p.qty, filled_qty = 0,
        linkedorder = 0, co_order_num = 0, co_order_price = to_number(t.LINKED_ORDER_PRICE) or 0,
        offset = to_number(t.OFFSET) or 0, offset_unit = t.OFFSET_UNITS == "PERCENTS" and 1 or 2,
        spread = to_number(t.SPREAD) or 0, spread_unit = t.SPREAD_UNITS == "PERCENTS" and 1 or 2,
        stopflags = stopflags,
        expiry = expiry == "TODAY" and tonumber(os.date("%Y%m%d")) or tonumber(expiry) or 0,
        datetime = now_table(),
    }
    table.insert(tables.stop_orders, so)
    stop_state[so.order_num] = {
        kind = kind, market_sl = t.MARKET_STOP_LIMIT == "YES", market_tp = t.MARKET_TAKE_PROFIT == "YES",
        kill_partly = t.KILL_IF_LINKED_ORDER_PARTLY_FILLED == "YES",
    }
    -- A stop order with a linked order puts that limit order in the book at once
    local linked
    if kind == 3 then
        p.price, p.stop = so.co_order_price, so
        linked = new_order(p)
        so.co_order_num = linked.order_num
    end
    reply(t, 3, "Стоп-заявка N " .. so.order_num .. " зарегистрирована", so)
    callback("OnStopOrder", copy(so))
    if linked then
        callback("OnOrder", copy(linked))
        run_order(linked, true)
    end
end

local function kill_stop_order_transaction(t)
    local so = row_to_kill(t, "stop_orders", t.STOP_ORDER_KEY, "стоп-заявка")
    if not so then return end
    set_state(so, "canceled")
    reply(t, 3, "Стоп-заявка N " .. so.order_num .. " снята", so)
    callback("OnStopOrder", copy(so))
    -- The limit order of a WITH_LINKED_LIMIT_ORDER stop order goes with it
    if so.co_order_num ~= 0 then
        local linked = find_order("orders", so.co_order_num)
        if linked and active(linked) then cancel_order(linked) end
    end
end

local transactions = {
    NEW_ORDER = new_order_transaction,
    KILL_ORDER = kill_order_transaction,
    NEW_STOP_ORDER = new_stop_order_transaction,
    KILL_STOP_ORDER = kill_stop_order_transaction,
}

------------------------------------------------------------------------------------------------
-- QLua functions

function sendTransaction(t)
    if type(t) ~= "table" then error("sendTransaction: нужна таблица", 2) end
    t = copy(t)
    local err = check_transaction(t)
    if err then
        -- With the server there, the refusal also comes back as OnTransReply (when it has an id)
        if connected and to_int(t.TRANS_ID) then later(function() reply(t, 5, err) end) end
        return err
    end
    later(function() transactions[t.ACTION](t) end)
    return ""
end

function getNumberOf(name)
    return tables[name] and #tables[name] or 0
end

function getItem(name, index)
    local rows = tables[name]
    return rows and copy(rows[index + 1])
end

-- fn gets the row, or the fields named in params ("a,b,c"); returns the indexes or nil
function SearchItems(name, start_index, end_index, fn, params)
    local rows = tables[name]
    if not rows then return nil end
    end_index = math.min(end_index or #rows - 1, #rows - 1)
    local fields = {}
    if params then
        for f in params:gmatch("[^,%s]+") do fields[#fields + 1] = f end
    end
    local found = {}
    for index = start_index, end_index do
        local row = rows[index + 1]
        local ok
        if #fields > 0 then
            local args = {}
            for n, f in ipairs(fields) do args[n] = row[f] end
            ok = fn(table.unpack(args, 1, #fields))
        else
            ok = fn(copy(row))
        end
        if ok then found[#found + 1] = index end
    end
    if #found == 0 then return nil end
    return found
end

function getParamEx(class_code, sec_code, param_name)
    return param_ex(class_code, sec_code, param_name)
end

function getQuoteLevel2(class_code, sec_code)
    if not security(class_code, sec_code) then
        return { bid_count = "0", offer_count = "0", bid = {}, offer = {} }
    end
    return quote_level2(class_code, sec_code)
end

function getClassesList()
    local list = ""
    for _, c in ipairs(tables.classes) do list = list .. c.code .. "," end
    return list
end

function getClassInfo(class_code)
    if not given(class_code) then return nil end
    return copy(find("classes", { code = class_code }))
end

function getClassSecurities(class_code)
    local list = ""
    if not given(class_code) then return list end
    for _, s in ipairs(find_all("securities", { class_code = class_code })) do list = list .. s.code .. "," end
    return list
end

function getSecurityInfo(class_code, sec_code)
    return copy(security(class_code, sec_code))
end

function CalcBuySell(class_code, sec_code, client_code, account, price, is_buy, is_market)
    return max_lots(class_code, sec_code, client_code, account, tonumber(price) or 0, is_buy, is_market)
end

function getMoney(client_code, firmid, tag, currcode)
    if not given(client_code, firmid, tag, currcode) then return nil end
    local m = find("money_limits", { client_code = client_code, firmid = firmid, tag = tag, currcode = currcode, limit_kind = 0 })
    if not m then return nil end
    return {
        money_open_limit = m.openlimit, money_limit_locked_nonmarginal_value = m.locked_value_coef,
        money_limit_locked = m.locked, money_open_balance = m.openbal, money_current_limit = m.currentlimit,
        money_current_balance = m.currentbal, money_limit_available = m.currentbal + m.currentlimit - m.locked,
    }
end

function getMoneyEx(firmid, client_code, tag, currcode, limit_kind)
    if not given(firmid, client_code, tag, currcode, limit_kind) then return nil end
    return copy(find("money_limits", { firmid = firmid, client_code = client_code, tag = tag, currcode = currcode, limit_kind = limit_kind }))
end

function getDepo(client_code, firmid, sec_code, trdaccid)
    if not given(client_code, firmid, sec_code, trdaccid) then return nil end
    local d = find("depo_limits", { client_code = client_code, firmid = firmid, sec_code = sec_code, trdaccid = trdaccid, limit_kind = 0 })
    if not d then return nil end
    return {
        depo_limit_locked_buy_value = d.locked_buy_value, depo_current_balance = d.currentbal,
        depo_limit_locked_buy = d.locked_buy, depo_limit_locked = d.locked_sell,
        depo_limit_available = d.currentbal - d.locked_sell, depo_current_limit = d.currentlimit,
        depo_open_balance = d.openbal, depo_open_limit = d.openlimit,
    }
end

function getDepoEx(firmid, client_code, sec_code, trdaccid, limit_kind)
    if not given(firmid, client_code, sec_code, trdaccid, limit_kind) then return nil end
    return copy(find("depo_limits", { firmid = firmid, client_code = client_code, sec_code = sec_code, trdaccid = trdaccid, limit_kind = limit_kind }))
end

function getFuturesLimit(firmid, trdaccid, limit_type, currcode)
    if not given(firmid, trdaccid, limit_type, currcode) then return nil end
    return copy(find("futures_client_limits", { firmid = firmid, trdaccid = trdaccid, limit_type = limit_type, currcode = currcode }))
end

function getFuturesHolding(firmid, trdaccid, sec_code, type)
    if not given(firmid, trdaccid, sec_code, type) then return nil end
    return copy(find("futures_client_holding", { firmid = firmid, trdaccid = trdaccid, sec_code = sec_code, type = type }))
end

-- Portfolio figures, as QUIK gives them: strings. Futures: client_code is the FORTS account.
local function portfolio(firmid, client_code, limit_kind)
    if not given(firmid, client_code, limit_kind) then return nil end
    local function s(v) return string.format("%.2f", v) end
    local lim = find("futures_client_limits", { firmid = firmid, trdaccid = client_code, limit_type = 0 })
    if lim then
        local assets = lim.cbplimit + lim.varmargin
        return {
            is_futures = "1", is_leverage = "", in_assets = s(lim.cbp_prev_limit), assets = s(assets),
            profit_loss = s(assets - lim.cbp_prev_limit),
            rate_change = s(lim.cbp_prev_limit ~= 0 and (assets - lim.cbp_prev_limit) * 100 / lim.cbp_prev_limit or 0),
            lim_all = s(lim.cbplimit), av_lim_all = s(lim.cbplplanned), total_money_bal = s(lim.cbplimit),
            go_for_positions = s(lim.cbplused_for_positions), go_for_orders = s(lim.cbplused_for_orders),
            varmargin = s(lim.varmargin), all_assets = s(assets), in_all_assets = s(lim.cbp_prev_limit),
            curr_TAG = lim.currcode, limit_kind = tostring(limit_kind),
        }
    end
    local money = find("money_limits", { firmid = firmid, client_code = client_code, currcode = "SUR", limit_kind = limit_kind })
    if not money then return nil end
    -- Securities and currencies at LAST (PREVPRICE for the opening figure)
    local in_assets, assets = money.openbal, money.currentbal
    local function add(class_code, sec_code, pieces_open, pieces_now)
        local prev = param(class_code, sec_code, "PREVPRICE") or 0
        local last = param(class_code, sec_code, "LAST") or prev
        in_assets = in_assets + pieces_open * prev
        assets = assets + pieces_now * last
    end
    for _, d in ipairs(find_all("depo_limits", { firmid = firmid, client_code = client_code, limit_kind = limit_kind })) do
        local sec = find("securities", { code = d.sec_code })
        if sec then add(sec.class_code, sec.code, d.openbal, d.currentbal) end
    end
    for _, m in ipairs(find_all("money_limits", { firmid = firmid, client_code = client_code, limit_kind = limit_kind })) do
        for _, sec in ipairs(tables.securities) do
            if m.currcode ~= "SUR" and market(sec.class_code) == "currency" and sec.code:sub(1, 3) == m.currcode then
                add(sec.class_code, sec.code, m.openbal, m.currentbal)
                break
            end
        end
    end
    return {
        is_futures = "0", is_leverage = "0", in_assets = s(in_assets), assets = s(assets),
        profit_loss = s(assets - in_assets), rate_change = s(in_assets ~= 0 and (assets - in_assets) * 100 / in_assets or 0),
        lim_all = s(assets), av_lim_all = s(money.currentbal - money.locked), total_money_bal = s(money.currentbal),
        total_locked_money = s(money.locked), locked_buy = s(money.locked), all_assets = s(assets),
        in_all_assets = s(in_assets), curr_TAG = money.tag, limit_kind = tostring(limit_kind),
    }
end

function getPortfolioInfo(firm_id, client_code)
    return portfolio(firm_id, client_code, 0)
end

function getPortfolioInfoEx(firm_id, client_code, limit_kind)
    local p = portfolio(firm_id, client_code, limit_kind)
    if p then
        p.portfolio_value = p.assets
        p.start_limit_open_pos = p.in_assets
        p.total_limit_open_pos = p.lim_all
        p.limit_open_pos = p.av_lim_all
        p.used_lim_open_pos = string.format("%.2f", tonumber(p.lim_all) - tonumber(p.av_lim_all))
    end
    return p
end

function Subscribe_Level_II_Quotes(class_code, sec_code)
    if not security(class_code, sec_code) then return false end
    l2_subs[key(class_code, sec_code)] = true
    return true
end

function Unsubscribe_Level_II_Quotes(class_code, sec_code)
    if not l2_subs[key(class_code, sec_code)] then return false end
    l2_subs[key(class_code, sec_code)] = nil
    return true
end

function IsSubscribed_Level_II_Quotes(class_code, sec_code)
    return l2_subs[key(class_code, sec_code)] == true
end

function ParamRequest(class_code, sec_code, db_name)
    if not security(class_code, sec_code) then return false end
    local k = key(class_code, sec_code)
    param_requests[k] = param_requests[k] or {}
    param_requests[k][db_name] = true
    return true
end

function CancelParamRequest(class_code, sec_code, db_name)
    local names = param_requests[key(class_code, sec_code)]
    if not names or not names[db_name] then return false end
    names[db_name] = nil
    return true
end

function getInfoParam(name)
    if name == "SERVERTIME" then return connected and os.date("%H:%M:%S") or "" end
    if name == "LOCALTIME" then return os.date("%H:%M:%S") end
    if name == "TRADEDATE" then return os.date("%d.%m.%Y") end
    if name == "CONNECTION" then return connected and "установлено" or "не установлено" end
    if name == "CONNECTIONTIME" then return connected and connect_time or "" end
    return D.info[name] or ""
end

function isConnected()
    return connected and 1 or 0
end

local ICONS = { [1] = "info", [2] = "warning", [3] = "error" }
function message(text, icon_type)
    if type(text) ~= "string" then error("message: нужна строка", 2) end
    io.stderr:write("QUIK message [", ICONS[icon_type or 1] or tostring(icon_type), "]: ", text, "\n")
    return 1
end

function sleep(ms)
    if coroutine.isyieldable() then
        coroutine.yield(ms)
    else
        socket.sleep((ms or 0) / 1000)
    end
    return 1
end

-- Charts by tag: each line is an array of candles
local function chart_line(tag, line)
    local chart = D.charts[tag]
    return chart and chart.lines[line + 1]
end

function getNumCandles(tag)
    local line = chart_line(tag, 0)
    return line and #line or 0
end

function getLinesCount(tag)
    local chart = D.charts[tag]
    return chart and #chart.lines or 0
end

function getCandlesByIndex(tag, line, first_candle, count)
    local candles = chart_line(tag, line)
    if not candles then return {}, 0, "" end
    local result = {}
    for index = first_candle, math.min(first_candle + count, #candles) - 1 do
        result[#result + 1] = copy(candles[index + 1])
    end
    return result, #result, D.charts[tag].legend
end

function getScriptPath()
    return (script_file:match("^(.*)[/\\]"))
end

------------------------------------------------------------------------------------------------
-- Control port

-- "price:qty,price:qty" or "-"
local function parse_side(text)
    local levels = {}
    if text == "-" then return levels end
    for item in text:gmatch("[^,]+") do
        local p, q = item:match("^([%d%.]+):(%d+)$")
        if not p or not tonumber(p) then return nil end
        levels[#levels + 1] = { tonumber(p), math.tointeger(tonumber(q)) }
    end
    return levels
end

local stopping = false

local control = {}

function control.book(args)
    local class_code, sec_code, bids, offers = args[1], args[2], args[3], args[4]
    if not offers then return "book <class> <sec> <bids> <offers>" end
    if not security(class_code, sec_code) then return "unknown security " .. class_code .. " " .. sec_code end
    local bid, offer = parse_side(bids), parse_side(offers)
    if not bid or not offer then return "bad levels, expected price:qty,... or -" end
    local b = book(class_code, sec_code)
    b.bid, b.offer = bid, offer
    sort_book(b)
    -- Resting orders trade with the new book (a trade reports the book itself)
    local traded = false
    for _, o in ipairs(tables.orders) do
        if active(o) and o.class_code == class_code and o.sec_code == sec_code then traded = run_order(o) or traded end
    end
    if not traded then book_changed(class_code, sec_code) end
end

function control.param(args)
    local class_code, sec_code, name, value = args[1], args[2], args[3], args[4]
    if not value then return "param <class> <sec> <NAME> <value>" end
    if not security(class_code, sec_code) then return "unknown security " .. class_code .. " " .. sec_code end
    set_param(class_code, sec_code, name, to_number(value) or value)
end

function control.disconnect()
    if not connected then return end
    connected = false
    callback("OnDisconnected")
end

function control.connect()
    if connected then return end
    connected = true
    connect_time = os.date("%H:%M:%S")
    callback("OnConnected", false)
end

function control.stop()
    stopping = true
end

local function run_control(line)
    local args = {}
    for word in line:gmatch("%S+") do args[#args + 1] = word end
    local name = table.remove(args, 1)
    if not name then return "ERR empty command" end
    local command = control[name]
    if not command then return "ERR unknown command " .. name end
    local ok, err = pcall(command, args)
    if not ok then return "ERR " .. tostring(err) end
    if err then return "ERR " .. err end
    return "OK"
end

------------------------------------------------------------------------------------------------
-- Start: the script, its main() as a coroutine, the control port

QuikLuaConnectorPort = port
local chunk, err = loadfile(script_file)
if not chunk then io.stderr:write("quik.lua: ", err, "\n"); os.exit(1) end
chunk()
if type(OnInit) == "function" then OnInit(script_file) end

local ctl_server = assert(socket.bind("localhost", port + 2))
ctl_server:settimeout(0)
local ctl_clients = {}

local co = coroutine.create(main)
local wake = 0

local function resume()
    local ok, ms = coroutine.resume(co)
    if not ok then
        io.stderr:write("quik.lua: script error: ", tostring(ms), "\n", debug.traceback(co), "\n")
        os.exit(1)
    end
    wake = socket.gettime() + (tonumber(ms) or 0) / 1000
end

local function serve_control()
    local sock = ctl_server:accept()
    while sock do
        sock:settimeout(0)
        ctl_clients[#ctl_clients + 1] = { sock = sock, inbuf = "" }
        sock = ctl_server:accept()
    end
    for n = #ctl_clients, 1, -1 do
        local c = ctl_clients[n]
        while true do
            local line, rerr, partial = c.sock:receive("*l")
            if line then
                line = c.inbuf .. line
                c.inbuf = ""
                local answer = run_control(line)
                c.sock:settimeout(1)
                c.sock:send(answer .. "\n")
                c.sock:settimeout(0)
                if stopping then return end
            else
                c.inbuf = c.inbuf .. (partial or "")
                if rerr ~= "timeout" then
                    c.sock:close()
                    table.remove(ctl_clients, n)
                end
                break
            end
        end
    end
end

while coroutine.status(co) ~= "dead" do
    local wait = math.max(0, wake - socket.gettime())
    local watch = { ctl_server }
    for _, c in ipairs(ctl_clients) do watch[#watch + 1] = c.sock end
    socket.select(watch, nil, wait)
    serve_control()
    if stopping then break end
    -- Transactions are worked out after the script has had its answer
    run_tasks()
    if socket.gettime() >= wake then resume() end
end

if stopping then
    -- As QUIK: OnStop, then main() gets up to 5 seconds to end
    callback("OnStop", 0)
    local deadline = socket.gettime() + 5
    while coroutine.status(co) ~= "dead" and socket.gettime() < deadline do
        run_tasks()
        resume()
    end
end
for _, c in ipairs(ctl_clients) do c.sock:close() end
ctl_server:close()
-- main() ending without "stop" means the script failed (its message says why)
os.exit(stopping and 0 or 1)
