-- Data for the QUIK terminal stand-in (stubs/quik/quik.lua). The real QUIK terminal (a Windows
-- program fed by a broker's server) cannot run here; this file holds what its server would send:
-- terminal info, classes, securities, parameters, order books, firms, trade accounts, limits,
-- holdings and charts. Rows use QUIK's table field names. Orders, stop orders and trades start
-- empty and come from the transactions sent.

local CLIENT = "10001"
local STOCK_FIRM, FORTS_FIRM = "MC0002500000", "SPBFUT000000"
local STOCK_ACCOUNT, FORTS_ACCOUNT = "L01-00000F00", "SPBFUT00ABC"

-- Money limits of the stock firm: one row per limit kind (T0, T1, T2)
local money_limits = {}
for kind = 0, 2 do
    money_limits[#money_limits + 1] = {
        currcode = "SUR", tag = "EQTV", firmid = STOCK_FIRM, client_code = CLIENT,
        openbal = 1000000, openlimit = 0, currentbal = 1000000, currentlimit = 0,
        locked = 0, locked_value_coef = 0, locked_margin_value = 0, leverage = 0,
        limit_kind = kind, wa_position_price = 0,
    }
    money_limits[#money_limits + 1] = {
        currcode = "USD", tag = "EQTV", firmid = STOCK_FIRM, client_code = CLIENT,
        openbal = 10000, openlimit = 0, currentbal = 10000, currentlimit = 0,
        locked = 0, locked_value_coef = 0, locked_margin_value = 0, leverage = 0,
        limit_kind = kind, wa_position_price = 89.75,
    }
end

-- Depo limits: 100 shares of SBER (10 lots) for each limit kind
local depo_limits = {}
for kind = 0, 2 do
    depo_limits[#depo_limits + 1] = {
        sec_code = "SBER", trdaccid = STOCK_ACCOUNT, firmid = STOCK_FIRM, client_code = CLIENT,
        openbal = 100, openlimit = 0, currentbal = 100, currentlimit = 0,
        locked_sell = 0, locked_buy = 0, locked_buy_value = 0, locked_sell_value = 0,
        awg_position_price = 300.5, limit_kind = kind,
    }
end

-- One-minute candles of RIZ6 from a fixed start, with a deterministic price walk
local START = os.time({ year = 2026, month = 10, day = 1, hour = 10, min = 0, sec = 0 })
local walk = { 0, 30, 20, 60, 40, 90, 70, 50, 80, 120, 100, 60, 40, 70, 110, 150, 130, 90, 100, 140 }

local function datetime(time)
    local t = os.date("*t", time)
    return { year = t.year, month = t.month, day = t.day, hour = t.hour, min = t.min, sec = t.sec,
             ms = 0, mcs = 0, week_day = t.wday - 1 }
end

local price_candles = {}
local prev_close = 110400
for i, step in ipairs(walk) do
    local close = 110400 + step
    price_candles[i] = {
        open = prev_close, close = close,
        high = math.max(prev_close, close) + 20, low = math.min(prev_close, close) - 10,
        volume = 100 + i * 7, datetime = datetime(START + (i - 1) * 60), doesExist = 1,
    }
    prev_close = close
end

-- Moving average of the closes over `period` candles, as an indicator line
local function moving_average(period)
    local line = {}
    for i, candle in ipairs(price_candles) do
        local point = { open = 0, close = 0, high = 0, low = 0, volume = 0, datetime = candle.datetime, doesExist = 0 }
        if i >= period then
            local sum = 0
            for j = i - period + 1, i do sum = sum + price_candles[j].close end
            local value = sum / period
            point.open, point.close, point.high, point.low, point.doesExist = value, value, value, value, 1
        end
        line[i] = point
    end
    return line
end

return {
    -- getInfoParam; SERVERTIME, TRADEDATE and CONNECTION come from the clock and the connection
    info = {
        VERSION = "9.1.0.5",
        SERVER = "Stand-in server",
        USER = "Test user",
        USERID = "1",
        ORGANIZATION = "Stand-in broker",
    },

    -- Default client code for orders sent without CLIENT_CODE
    client_code = CLIENT,

    -- How each class keeps positions (stand-in only): futures holdings, depo limits, money limits
    markets = { SPBFUT = "futures", TQBR = "stock", CETS = "currency" },

    -- Commission: per lot or a share of the trade value
    fees = { SPBFUT = { per_lot = 2 }, TQBR = { rate = 0.0001 }, CETS = { rate = 0.00005 } },

    classes = {
        { firmid = FORTS_FIRM, name = "ФОРТС: фьючерсы", code = "SPBFUT", npars = 120, nsecs = 1 },
        { firmid = STOCK_FIRM, name = "МБ ФР: Т+: Акции и ДР", code = "TQBR", npars = 110, nsecs = 1 },
        { firmid = STOCK_FIRM, name = "Системные сделки", code = "CETS", npars = 90, nsecs = 1 },
    },

    securities = {
        { code = "RIZ6", name = "RTS-12.26", short_name = "RIZ6", class_code = "SPBFUT",
          class_name = "ФОРТС: фьючерсы", face_value = 1, face_unit = "SUR", scale = 0,
          mat_date = 20261217, lot_size = 1, isin_code = "", min_price_step = 10 },
        { code = "SBER", name = "Сбербанк России ПАО ао", short_name = "Сбербанк", class_code = "TQBR",
          class_name = "МБ ФР: Т+: Акции и ДР", face_value = 3, face_unit = "SUR", scale = 2,
          mat_date = 0, lot_size = 10, isin_code = "RU0009029540", min_price_step = 0.01 },
        { code = "USD000UTSTOM", name = "USDRUB_TOM - USD/РУБ", short_name = "USDRUB_TOM", class_code = "CETS",
          class_name = "Системные сделки", face_value = 1, face_unit = "SUR", scale = 4,
          mat_date = 0, lot_size = 1000, isin_code = "", min_price_step = 0.0025 },
    },

    -- Current parameters (getParamEx), by class and security
    params = {
        SPBFUT = {
            RIZ6 = {
                LAST = 110500, BID = 110490, OFFER = 110500, PREVPRICE = 110300,
                PRICEMAX = 115000, PRICEMIN = 106000, STEPPRICE = 12.6, SEC_PRICE_STEP = 10,
                SEC_SCALE = 0, LOTSIZE = 1, STATUS = 1, TRADINGSTATUS = 1,
                BUYDEPO = 16000, SELLDEPO = 16000, NUMTRADES = 15230,
            },
        },
        TQBR = {
            SBER = {
                LAST = 305.6, BID = 305.55, OFFER = 305.6, PREVPRICE = 303.2,
                PRICEMAX = 335.0, PRICEMIN = 275.0, STEPPRICE = 0.01, SEC_PRICE_STEP = 0.01,
                SEC_SCALE = 2, LOTSIZE = 10, STATUS = 1, TRADINGSTATUS = 1, NUMTRADES = 84100,
            },
        },
        CETS = {
            USD000UTSTOM = {
                LAST = 90.5025, BID = 90.5, OFFER = 90.505, PREVPRICE = 90.25,
                PRICEMAX = 95.0, PRICEMIN = 86.0, STEPPRICE = 2.5, SEC_PRICE_STEP = 0.0025,
                SEC_SCALE = 4, LOTSIZE = 1000, STATUS = 1, TRADINGSTATUS = 1, NUMTRADES = 5120,
            },
        },
    },

    -- Order books: {price, quantity} per level, best first
    books = {
        SPBFUT = {
            RIZ6 = {
                bid = { { 110490, 5 }, { 110480, 10 }, { 110470, 15 }, { 110460, 20 }, { 110450, 25 } },
                offer = { { 110500, 5 }, { 110510, 10 }, { 110520, 15 }, { 110530, 20 }, { 110540, 25 } },
            },
        },
        TQBR = {
            SBER = {
                bid = { { 305.55, 120 }, { 305.54, 300 }, { 305.53, 450 }, { 305.52, 800 }, { 305.51, 1000 } },
                offer = { { 305.6, 100 }, { 305.61, 250 }, { 305.62, 400 }, { 305.63, 700 }, { 305.64, 900 } },
            },
        },
        CETS = {
            USD000UTSTOM = {
                bid = { { 90.5, 50 }, { 90.4975, 80 }, { 90.495, 120 } },
                offer = { { 90.505, 40 }, { 90.5075, 90 }, { 90.51, 150 } },
            },
        },
    },

    firms = {
        { firmid = FORTS_FIRM, firm_name = "Брокер (ФОРТС)", status = 0, exchange = "ФОРТС" },
        { firmid = STOCK_FIRM, firm_name = "Брокер (фондовый рынок)", status = 0, exchange = "Московская Биржа" },
    },

    trade_accounts = {
        { trdaccid = FORTS_ACCOUNT, firmid = FORTS_FIRM, class_codes = "|SPBFUT|SPBOPT|",
          description = "Счет ФОРТС", fullcoveredsell = 0, main_trdaccid = "", bankid_t0 = "",
          bankid_tplus = "", trdacc_type = 0, depunitid = "", status = 0, firmuse = 0,
          depaccid = "", bank_acc_id = "" },
        { trdaccid = STOCK_ACCOUNT, firmid = STOCK_FIRM, class_codes = "|TQBR|CETS|",
          description = "Счет фондового рынка", fullcoveredsell = 0, main_trdaccid = "", bankid_t0 = "",
          bankid_tplus = "", trdacc_type = 0, depunitid = "", status = 0, firmuse = 0,
          depaccid = "", bank_acc_id = "" },
    },

    -- Order books open in the terminal at start (ordered from the server: IsSubscribed_Level_II_Quotes)
    level2_subscriptions = { { "SPBFUT", "RIZ6" }, { "TQBR", "SBER" } },

    money_limits = money_limits,
    depo_limits = depo_limits,

    futures_client_limits = {
        { firmid = FORTS_FIRM, trdaccid = FORTS_ACCOUNT, limit_type = 0, liquidity_coef = 1,
          cbp_prev_limit = 500000, cbplimit = 500000, cbplused = 0, cbplplanned = 500000,
          varmargin = 0, accruedint = 0, cbplused_for_orders = 0, cbplused_for_positions = 0,
          options_premium = 0, ts_comission = 0, kgo = 1, currcode = "SUR", real_varmargin = 0 },
    },

    futures_client_holding = {
        { firmid = FORTS_FIRM, trdaccid = FORTS_ACCOUNT, sec_code = "RIZ6", type = 0,
          startbuy = 0, startsell = 0, startnet = 0, todaybuy = 0, todaysell = 0, totalnet = 0,
          openbuys = 0, opensells = 0, cbplused = 0, cbplplanned = 0, varmargin = 0,
          avrposnprice = 0, positionvalue = 0, real_varmargin = 0, total_varmargin = 0,
          session_status = 1 },
    },

    -- Charts by tag (getNumCandles, getLinesCount, getCandlesByIndex)
    charts = {
        PRICE = { legend = "RIZ6", lines = { price_candles } },
        MA = { legend = "MA(5), MA(10)", lines = { moving_average(5), moving_average(10) } },
    },
}
